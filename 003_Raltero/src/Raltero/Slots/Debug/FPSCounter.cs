/*
 * Shows a frame rate in the Text on the same object, refreshed every updateInterval seconds of
 * unscaled time. Each refresh divides the frames rendered since the last refresh by the real time
 * that passed, then stores both values as the next baseline.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;


namespace Raltero.Slots.Debug {
    public class FPSCounter : MonoBehaviour
    {
        Text textField;

        public float updateInterval = 0.5f;

        private static readonly string FPS = " FPS ";
        /// <summary>
        /// Initial builder capacity: the suffix plus two characters, room for a two-digit count
        /// without growing.
        /// </summary>
        private static readonly int STRING_SIZE = FPS.Length+2;

        private float timeleft;

        private StringBuilder stringBuilder = new StringBuilder(STRING_SIZE);

        private int lastFrameCount;
        private float lastTimeSnapshot;
        void Awake()
        {
            textField = GetComponent<Text>();
            timeleft = updateInterval;
        }

        void Update()
        {
            timeleft -= Time.unscaledDeltaTime;
            if (timeleft <= 0.0)
            {
                stringBuilder.Remove(0, stringBuilder.Length);
                float deltaTime = Time.realtimeSinceStartup - lastTimeSnapshot;
                // For example, 30 frames over 0.5 s gives 60, and the cast truncates. Both
                // baselines start at zero, so the first reading averages over everything since
                // startup.
                int fps = (int)((Time.renderedFrameCount - lastFrameCount)/deltaTime);
                stringBuilder.Append(fps);
                stringBuilder.Append(FPS);
                textField.text = stringBuilder.ToString();
                timeleft = updateInterval;
                lastFrameCount = Time.renderedFrameCount;
                lastTimeSnapshot = Time.realtimeSinceStartup;
            }
        }
    }
}
