/*
 * Holds the hourly bonus state, where CurrentTime moves the last assigned time forward by the
 * local clock time elapsed since that assignment.
 */
using System;

namespace Raltero.Modules.HourlyBonus
{
    public class HourlyBonusDataModel : IHourlyBonusDataModel
    {
        private DateTime _currentTime;
        private DateTime _localUpdateTime;

        public DateTime CurrentTime
        {
            get
            {
                // Example: set to 12:00 while the local clock reads 08:00, then read at 08:05, it
                // returns 12:05.
                return _currentTime.Add(DateTime.Now.Subtract(_localUpdateTime));
            }

            set
            {
                _currentTime = value;
                _localUpdateTime = DateTime.Now;
            }
        }

        public DateTime NextBonusTime { get; set; }

        public bool Ready { get; set; }

        public int AwardedBonus { get; set; }

        public int BonusWon { get; set; }

        public double StreakMultiplier { get; set; }

        public bool DataSet { get; set; }
    }
}
