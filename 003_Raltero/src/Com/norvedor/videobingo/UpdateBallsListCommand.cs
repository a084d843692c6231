/*
 * Decrypts the spin result's ball call list with EncryptionUtilXTea and deserializes the JSON into
 * a list of CallerBall entries. It loads them into the caller model and signals that the ball list
 * was updated.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Zenject;

namespace com.norvedor.videobingo
{
    public class UpdateBallsListCommand : VBCommand
    {
        [Inject]
        public VBSpinResult result { get; set; }
        [Inject]
        public CallerModel callerModel { get; set; }
        [Inject]
        public BallsListUpdated BallsListUpdated { get; set; }

        public override void Execute()
        {
            base.Execute();
            callerModel.LoadData(JsonConvert.DeserializeObject<List<CallerBall>>(EncryptionUtilXTea.Decryptstring(result.ballCallList, "YOUR_BALL_LIST_KEY")));
            BallsListUpdated.Dispatch();
        }
    }
}
