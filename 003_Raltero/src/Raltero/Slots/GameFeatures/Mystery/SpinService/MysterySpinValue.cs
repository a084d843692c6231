/*
 * Plain data holder for mystery spin values; every property is nullable or a string, so any of
 * them can be null when no value was set.
 */
namespace Raltero.Slots.GameFeatures.Mystery.SpinService
{
    public class MysterySpinValue
    {
        public int? multiplier{get;set;}
        public int? freespins{get;set;}
        public bool? stacksOnFirstReel{get;set;}
        public int? freespinsRemaining{get;set;}
        public long? runningTotalWin{get;set;}
        public string Rand1{get;set;}
        public string Rand2{get;set;}
        public string Rand3{get;set;}
        public string Rand4{get;set;}
        public string Rand5{get;set;}
    }
}
