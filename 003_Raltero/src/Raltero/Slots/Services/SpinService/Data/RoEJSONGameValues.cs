/*
 * Holds nullable game values mapped from JSON; a field left unset stays null rather than zero or
 * false.
 */
namespace Raltero.Slots.Services.SpinService.Data
{
    // Mapped from JSON - cannot change names
    public class RoEJSONGameValues
    {
        public int? multiplier { get; set; }
        public int? freespins { get; set; }
        public bool? hotMode { get; set; }
        public int? freespinsRemaining { get; set; }
        public long? runningTotalWin { get; set; }
    }
}
