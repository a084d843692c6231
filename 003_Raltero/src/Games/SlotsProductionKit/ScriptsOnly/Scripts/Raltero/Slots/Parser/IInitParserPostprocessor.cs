namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser
{
    /// <summary>
    /// A postprocessor run by the init parser over the init data once the common models are filled.
    /// </summary>
    public interface IInitParserPostprocessor : IParserPostprocessor
    {
    }
}
