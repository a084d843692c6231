namespace Diamond
{
    /// <summary>
    /// The view registers itself through SetHighlightView; tasks then show or hide all paylines.
    /// </summary>
    public interface IDiamondPaylinesHighlightPresenter
    {
        void SetHighlightView(IDiamondPaylinesHighlightView paylinesHighlightView);

        void HideAll();

        void ShowAllPaylines();
    }
}
