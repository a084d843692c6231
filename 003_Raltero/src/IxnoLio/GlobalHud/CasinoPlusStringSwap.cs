/*
 * Writes newStrings[i] into labels[i] for each label. newStrings needs at least as many entries as
 * labels, or the loop throws.
 */
using UnityEngine;

namespace IxnoLio.GlobalHud
{
    public class CasinoPlusStringSwap : GlobalHudDetector
    {
        public string[] newStrings;
        public UILabel[] labels;
        
        protected override void Apply()
        {
            for(int i=0;i<labels.Length;++i){
                labels[i].text = newStrings[i];
            }
        }
    }
}
