/*
 * Debug buttons that show or hide the anticipation presentation on one reel. The reel index is
 * read from a scene input field found by name, clamped to the last valid reel, and written back
 * into the field so the UI shows the value actually used.
 */
using Raltero.Slots.GameFeatures.Anticipation;
using Raltero.Slots.Reels.Models;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Debug
{
    public class DebugAnticipationButtons : MonoBehaviour
    {
        [Inject] public IAnticipationPresentationModel pm;
        [Inject] public ITilesGridInfoModel tilesModel;
        
        public void TriggerShow()
        {
            pm.ShowOnReel(processFieldValue());
        }

        public void TriggerHide()
        {
            pm.Hide();
        }

        private uint processFieldValue()
        {
            InputField input = GameObject.Find("AniticipationInputField").GetComponent<InputField>();
            // Empty text gives 0; text that is not a non-negative whole number makes uint.Parse
            // throw.
            uint parsedValue = input.text == "" ? 0 : uint.Parse(input.text);
            if(parsedValue < 0)
            {
                parsedValue = 0;
                input.text = parsedValue.ToString();
            }
            else if(parsedValue >= tilesModel.GetReelCount())
            {
                // Example: with 5 reels, an input of 9 becomes 4.
                parsedValue = tilesModel.GetReelCount() - 1;
                input.text = parsedValue.ToString();
            }
            return parsedValue;
        }
    }
}
