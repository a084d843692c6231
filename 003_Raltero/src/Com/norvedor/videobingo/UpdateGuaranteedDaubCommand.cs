/*
 * Rebuilds the caller model's guaranteed daub data from the spin result and signals that it
 * changed.
 */
using Newtonsoft.Json;
using Zenject;

namespace com.norvedor.videobingo
{
    public class UpdateGuaranteedDaubCommand : VBCommand
    {
        [Inject]
        public VBSpinResult result { get; set; }
        [Inject]
        public CallerModel callerModel { get; set; }
        [Inject]
        public OnGuaranteedDaubBallsListUpdated OnGuaranteedDaubBallsListUpdated { get; set; }
        
        public override void Execute()
        {
            base.Execute();
            // The autodaub list is cleared before the new groups are added, so earlier entries do
            // not carry over.
            callerModel.numbersToAutodaub.Clear();
            
        // The decrypted JSON is a list of lists of CallerBall. Each inner list is passed whole to
        // AddGuaranteedDaub.
        var daubNumbers = JsonConvert.DeserializeObject<System.Collections.Generic.List<System.Collections.Generic.List<CallerBall>>>(EncryptionUtilXTea.Decryptstring(result.guaranteedDaubBallsToCall, "YOUR_BALL_LIST_KEY"));
            
            foreach (var callerGDBall in daubNumbers)
            {
                callerModel.AddGuaranteedDaub(callerGDBall);
            }
          
            OnGuaranteedDaubBallsListUpdated.Dispatch();
        }
    }
}
