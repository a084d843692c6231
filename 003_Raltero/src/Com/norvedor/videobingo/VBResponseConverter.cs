/*
 * Converts results from the Seam SDK into the game's own types. Each method serializes the
 * response model's result to JSON and deserializes that text as the target type. Only data whose
 * JSON names match the target's names carries over. A null result becomes the text "null" and
 * comes back as null.
 */
using Newtonsoft.Json;
using Seam.SDK.videobingo.Model;
using Seam.SDK.videobingo.Result;

namespace com.norvedor.videobingo
{
    public static class VBResponseConverter
    {
        /// <summary>
        /// U and V only constrain T to be a VbEngineConfig; the JSON is parsed straight into T.
        /// </summary>
        public static T FromEngineConfigResultToBingoConfig<T, U, V>(GetEngineConfigResult engineConfigResult) 
            where T : VbEngineConfig<U,V>, new()
            where U : meta.IVbMiniGameEngine
            where V : IVBClientConfig
        {
            string jsonString = JsonConvert.SerializeObject(engineConfigResult.EngineConfigResponseModel.result);
            var config = JsonConvert.DeserializeObject<T>(jsonString);
            return config;
        }

        public static T FromVBSeamInitialStateToSessionState<T>(GetInitialStateResult initialStateResult) where T : SessionState
        {
            string jsonString = JsonConvert.SerializeObject(initialStateResult.InitialStateResponseModel.result);
            var sessionState = JsonConvert.DeserializeObject<T>(jsonString);
            return sessionState;
        }

        public static VBSpinResult FromPlayBingoResultToSpinResult(PostPlayBingoHandlerResult postPlayBingoHandlerResult)
        {
            string jsonString = JsonConvert.SerializeObject(postPlayBingoHandlerResult.PlayBingoResponseModel.result);
            var spinResult = JsonConvert.DeserializeObject<VBSpinResult>(jsonString);
            return spinResult;
        }

        public static VBSpinResult FromPowerUpResultToSpinResult(PutPowerUpHandlerResult putPowerUpHandlerResult)
        {
            string jsonString = JsonConvert.SerializeObject(putPowerUpHandlerResult.PowerUpResponseModel.result);
            var bonusSpinResult = JsonConvert.DeserializeObject<VBSpinResult>(jsonString);
            return bonusSpinResult;
        }

        public static VBSpinResult FromVerifyBingoResultToSpinResult(PutVerifyBingoHandlerResult putVerifyBingoHandlerResult)
        {
            string jsonString = JsonConvert.SerializeObject(putVerifyBingoHandlerResult.VerifyBingoResponseModel.result);
            var verifyResult = JsonConvert.DeserializeObject<VBSpinResult>(jsonString);
            return verifyResult;
        }

        /// <summary>
        /// U has no constraint beyond being a class, so any class with matching JSON names can be
        /// produced, such as a mini-game result type.
        /// </summary>
        public static U FromMiniGameResponseToMetaSpinResult<U>(MiniGameResponseModel miniGameResponseModel) where U: class
        {
            string jsonString = JsonConvert.SerializeObject(miniGameResponseModel.result);
            var metaSpinResult = JsonConvert.DeserializeObject<U>(jsonString);
            return metaSpinResult;
        }

        /// <summary>
        /// Returns the empty JSON object text for every file name, so deserializing it leaves every
        /// field at its default.
        /// </summary>
        static string ReadLocalMockData(string mockFileName)
        {
            string mockData = "{}";
            return mockData;
        }
    }
}
