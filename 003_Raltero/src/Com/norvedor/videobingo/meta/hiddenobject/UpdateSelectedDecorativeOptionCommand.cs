/*
 * Handles a decorative-option choice. It stores the chosen option under its level id in the shared
 * model, replacing any earlier choice for that level, and then dispatches node completion.
 */
using com.norvedor.videobingo.model;
using com.norvedor.videobingo.signals;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class UpdateSelectedDecorativeOptionCommand : VBCommand
    {
        [Inject]
        public OptionsVO vo { get; set; }

        [Inject]
        public MetaHiddenObjectModel model { get; set; }

        [Inject]
        public MetaNodeCompletionSignal nodeCompletionSignal { get; set; }



        public override void Execute()
        {
            base.Execute();
            model.selectedDecorativeOptions[vo.levelId] = vo.selectedOption;
            // Node completion reads selectedDecorativeOptions, so the new choice must be stored
            // before this dispatch.
            nodeCompletionSignal.Dispatch();
        }
        
    }
}
