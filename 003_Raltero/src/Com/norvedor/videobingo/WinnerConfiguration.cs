/*
 * Holds one jackpot winner record read by Newtonsoft.Json from the JSON keys in its attributes.
 * CreateDummy builds sample records, and GetLabel formats the record as three lines: amount, name
 * and win time.
 */
using System;
using Newtonsoft.Json;

//Model to Jackpot Winner
namespace com.norvedor.videobingo
{
    public class WinnerConfiguration
    {
        [JsonProperty("id")]
        public string Id;

        [JsonProperty("winTime")]
        public DateTime WinTime;

        [JsonProperty("winnerFirstName")]
        public string FirstName;

        [JsonProperty("winnerLastInitial")]
        public string LastInitial;

        [JsonProperty("jackpotValue")]
        public long Value;
        

        [JsonConstructor]
        public WinnerConfiguration() { }

        /// <summary>
        /// Example: index 2 gives Value 3,000,000 and a WinTime two months after now.
        /// </summary>
        public static WinnerConfiguration CreateDummy(int index)
        {
            return new WinnerConfiguration
            {
                FirstName = "First",
                LastInitial = "L.",
                WinTime = DateTime.Now.AddMonths(index),
                Value = (index + 1) * 1000000,
            };
        }

        /// <summary>
        /// The default name is used only when first name and initial are both empty or whitespace.
        /// N0 adds digit grouping with no decimals, such as "3,000,000" in an en-US culture.
        /// </summary>
        public string GetLabel(string defaultName)
        {
            string name = FirstName + " " + LastInitial;
            if (name.Trim().Length == 0)
            {
                name = defaultName;
            }

            return Value.ToString("N0") + "\n" + name + "\n" + WinTime.ToString("MMMM dd, yyyy h:mm tt");
        }
    }
}
