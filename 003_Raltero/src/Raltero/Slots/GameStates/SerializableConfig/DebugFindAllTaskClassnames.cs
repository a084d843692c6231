/*
 * Lists every loaded type marked with SPKTask as "attribute name -> class name" in one UI Text,
 * and shows the time taken in another. OnClick calls GetAssemblies and builds the deferred LINQ
 * query 100000 times. The type scan itself runs only once, when FindTheClassNames enumerates the
 * last query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    public class DebugFindAllTaskClassnames : MonoBehaviour
    {
        public Text text;
        public Text elapsed;

        public void OnClick()
        {
            IEnumerable<Type> sequenceTasks = null;
            DateTime start = DateTime.Now;
            
            for(int i=0; i < 100000; i++)
            {
                sequenceTasks = AppDomain.CurrentDomain.GetAssemblies().SelectMany(s => s.GetTypes()).Where(x => x.IsDefined(typeof(SPKTask) ));
            }

            FindTheClassNames(sequenceTasks);

            DateTime end = DateTime.Now;
            var diff = end - start;
            // Converts milliseconds to seconds, so 2500 ms shows as "2.5 s".
            elapsed.text = ((float)( diff.TotalMilliseconds ) / 1000.0f).ToString() + " s";
        }

        private void FindTheClassNames(IEnumerable<Type> tasks)
        {
            StringBuilder appendable = new StringBuilder();
            foreach(var task in tasks)
            {
                // Takes the first SPKTask found, including ones inherited from base classes.
                SPKTask attribute = task.GetCustomAttributes(typeof(SPKTask), true).FirstOrDefault() as SPKTask;
                if(attribute != null)
                {
                    appendable.AppendLine(attribute.Name + " -> " + task.Name);
                }
            }
            text.text = appendable.ToString();
        }
    }
}
