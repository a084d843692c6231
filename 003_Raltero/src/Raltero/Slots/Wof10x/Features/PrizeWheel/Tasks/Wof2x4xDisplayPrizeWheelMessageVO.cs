using System;
using System.Collections.Generic;
using Raltero.Slots.Utils;
using UnityEngine;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Tasks
{
    [Serializable]
    public class Wof2x4xDisplayPrizeWheelMessageVO
    {
        /// <summary>
        /// Id of MessageDisplayPresenter
        /// </summary>
        [SerializeField]
        public string id;

        /// <summary>
        /// Message to be shown. 
        /// Can contain place holders for arguments.
        ///
        /// Example: "Congratulations! You just bonused {0} x {1} bet. You current total win is {2}"
        /// </summary>
        [SerializeField]
        public string message;

        /// <summary>
        /// How many digits are presented in the message.
        /// </summary>
        [SerializeField]
        public CoinFormat payFormat;

        /// <summary>
        /// Arguments sorted from most recent to less recent.
        /// </summary>
        [SerializeField]
        public List<Wof2x4xPrizeWheelMessageArgument> arguments = new List<Wof2x4xPrizeWheelMessageArgument>();
    }
}
