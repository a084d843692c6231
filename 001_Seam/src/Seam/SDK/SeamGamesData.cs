/*
 * Holds one process-wide SeamGamesData, created eagerly by the static initializer and reachable
 * only through Instance.
 */
namespace Seam.SDK {
    public sealed class SeamGamesData {

        static readonly SeamGamesData instance = new SeamGamesData();

        private SeamGamesData() {
            
        }

        public static SeamGamesData Instance {
            get {
                return instance;
            }
        }
    }
}
