using System;
using TMPro;
using UnityEngine;

namespace Raltero.Modules
{
    /// <summary>
    /// Countdown label: shows the time left until an end moment and raises CountDownEnded once
    /// when it reaches zero. Times are in milliseconds.
    /// </summary>
    public class TimerView : MonoBehaviour
    {
        [SerializeField] private TMP_Text _label;

        private float _endRealtime;

        public event Action CountDownEnded;

        public bool IsRunning { get; private set; }

        public long MsLeft => IsRunning ? Math.Max(0L, (long)((_endRealtime - Time.realtimeSinceStartup) * 1000f)) : 0L;

        /// <summary>
        /// Counts down the time from nowMs to endMs; startMs only marks the beginning of the
        /// period, e.g. (0, msLeft, 0) counts down msLeft.
        /// </summary>
        public void UpdateValues(long startMs, long endMs, long nowMs = 0)
        {
            _endRealtime = Time.realtimeSinceStartup + (endMs - nowMs) / 1000f;
            IsRunning = true;
            Refresh();
        }

        /// <summary>
        /// Stops without raising CountDownEnded and shows the message instead of a time.
        /// </summary>
        public void Stop(string message)
        {
            IsRunning = false;
            if (_label != null)
                _label.text = message;
        }

        private void Update()
        {
            if (IsRunning)
                Refresh();
        }

        private void Refresh()
        {
            var msLeft = MsLeft;
            if (_label != null)
                _label.text = Format(msLeft);
            if (msLeft <= 0)
            {
                IsRunning = false;
                CountDownEnded?.Invoke();
            }
        }

        private static string Format(long msLeft)
        {
            var left = TimeSpan.FromMilliseconds(msLeft);
            if (left.TotalDays >= 1)
                return $"{(int)left.TotalDays}d {left.Hours:00}h";
            return $"{(int)left.TotalHours:00}:{left.Minutes:00}:{left.Seconds:00}";
        }
    }
}
