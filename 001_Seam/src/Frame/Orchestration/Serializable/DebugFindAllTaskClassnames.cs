/*
 * Debug UI handler that times a reflection scan of every loaded assembly for classes marked with
 * the Task attribute. It then writes each match as "task name -> class name" into one Text and the
 * elapsed seconds into another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Frame.Orchestration.Serializable
{
    public class DebugFindAllTaskClassnames : MonoBehaviour
    {
        public Text text;
        public Text elapsed;

        public void OnClick()
        {
            IEnumerable<Type> tasks = null;
            DateTime startTime = DateTime.Now;
            // The scan is repeated 100000 times so the measured time is large enough to read.
            for (int i = 0; i < 100000; i++)
            {
                tasks = AppDomain.CurrentDomain.GetAssemblies()
                        .SelectMany(s => s.GetTypes())
                        .Where(x => Attribute.IsDefined(x, typeof(Task)));
            }

            FindTheClassNames(tasks);
            TimeSpan dt = DateTime.Now - startTime;
            // The elapsed time covers the loop and the listing and is shown in seconds, e.g. 1500
            // ms becomes "1.5 s".
            elapsed.text = ((float)dt.TotalMilliseconds/1000f).ToString() + " s";
        }

        private void FindTheClassNames(IEnumerable<Type> tasks)
        {
            var sb = new StringBuilder();
            foreach (Type type in tasks)
            {
                // Inherited attributes count, and only the first Task attribute found supplies the
                // name.
                var taskAttribute = type.GetCustomAttributes(typeof(Task), true).FirstOrDefault() as Task;
                if (taskAttribute != null)
                {
                    sb.AppendLine(taskAttribute.Name + " -> " + type.Name);
                }
            }

            text.text = sb.ToString();
        }
    }
}
