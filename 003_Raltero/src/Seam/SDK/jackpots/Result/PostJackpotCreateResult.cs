/*
 * Result for postJackpotCreate. JackpotModel is filled only when the response code is 201 and is
 * null otherwise.
 */
namespace Seam.SDK.jackpots.Result{
using UnityEngine;
using Seam.SDK.Core;
using Seam.SDK.jackpots.Model;

    public class PostJackpotCreateResult : SeamBaseResult
    {
        public PostJackpotCreateResult() { }

        public JackpotModel  JackpotModel {get;set;}

    }
}
