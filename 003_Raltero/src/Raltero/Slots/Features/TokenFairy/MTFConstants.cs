namespace Raltero.Slots.Features.TokenFairy
{
    /// <summary>
    /// Constants for Mystery Token Fairy.
    /// </summary>
    public class MTFConstants
    {
        /// <summary>
        /// The name of this feature
        /// </summary>
        public const string STATE_NAME = "MTF_STATE";

        /// <summary>
        /// The entry point (task name) for the MTFauty multiplier sequence.
        /// </summary>
        public const string ENTRY_SEQUENCE_ID = "MTF_SEQUENCE";

        // Multiplier FairySequences
        /// <summary>
        /// The trigger name to run the introduction part of the multipler token fairy animation sequence
        /// </summary>
        public const string ANIM_TRIGGER_MULTIPLIER_INTRO_SEQUENCE = "TriggerIntro";

        /// <summary>
        /// The trigger name to run the transition from out state to the exit state of the multiplier token fairy animation sequence.
        /// </summary>
        public const string ANIM_TRIGGER_MULTIPLIER_FAIRY_EXIT_SEQUENCE = "TokenFairyExit";

        /// <summary>
        /// The trigger name to run the transition from out state to the exit state of the multiplier token fairy animation sequence.
        /// </summary>
        public const string ANIM_TRIGGER_MULTIPLIER_MULTIPLIER_SLAM_SEQUENCE = "MultiplierSlam";

        /// <summary>
        /// The task ID which floats the multiplier before we should enter into the sequence
        /// </summary>
        public const string MULTIPLIER_ENTRY_BEFORE_TASK_ID = "WaitForSpinResponseTask";

        /// <summary>
        /// Show the multiplier token fairy task id.
        /// </summary>
        public const string SHOW_MULTIPLIER_ENTRY_TASK_ID = "ShowTokenFairyMutiplierTask";

        /// <summary>
        /// The task ID which floats the multiplier before we should enter into the sequence
        /// </summary>
        public const string MULTIPLIER_FAIRY_EXIT_BEFORE_TASK_ID = "StopReelsSpin";

        /// <summary>
        /// Exit multipliers fairy task id.
        /// </summary>
        public const string MULTIPLIER_EXIT_TASK_ID = "ExitMultiplierFairyTask";

        /// <summary>
        /// The task to apply the multiplier to the game.
        /// </summary>
        public const string APPLY_FAIRY_MULTIPLIER_TASK_ID = "ApplyFairyMultiplierTask";

        /// <summary>
        /// The main Multiplier award task - this needs to wrap all Multiplier tasks and be included in the sequence.config
        /// like this: <task id="TokenFairyAwardMultipierTask" condition="IsTokenFairyMultiplierAwardCondition" />.
        /// </summary>
        public const string MULTIPLIER_AWARD_TASK_ID = "TokenFairyAwardMultipierTask";

        /// <summary>
        /// The condition ID that should be used on the Multiplier Award command in sequence.config
        /// leave off the word Condition, as that is generated automatically.
        /// </summary>
        public const string MULTIPLIER_AWARD_CONDITION_ID = "IsSpinResultTokenFairyAwardMultipierCondition";

        /// <summary>
        /// The Mystery Token Fairy Multiplier data values under the MTF_RESULT_FIELD (mtf) field.
        /// IE: 
        /// "outcome_additional_info" : {
        ///     "mtf" : {
        ///         "award": "MULTIPLIER",
        ///         "multiplier" : 3
        ///     }
        /// </summary>
        public const string SPIN_MTF_TOKEN_MULTIPLIER = "MULTIPLIER";

        /// <summary>
        /// The Mystery Token Fairy results field name for Multiplier and Award, this refers to the REEL CONFIG name.
        /// </summary>
        public const string SPIN_RESULT_MTF_AWARD_FIELD_NAME = "award";


        /// <summary>
        /// The trigger name to run the introduction part of the token award fairy animation sequence.
        /// </summary>
        public const string ANIM_TRIGGER_TOKEN_AWARD_INTRO_SEQUENCE = "TriggerIntro";

        /// <summary>
        /// The trigger name to run the transaition form the middle state to the exit state of the token award fairy animation sequence.
        /// </summary>
        public const string ANIM_TRIGGER_TOKEN_AWARD_FAIRY_EXIT_SEQUENCE = "TriggerExit";

        /// <summary>
        /// The trigger name to run the exit sequence of the token award fairy animation sequence.
        /// </summary>
        public const string ANIM_TRIGGER_TOKEN_AWARD_FAKEOUT_SEQUENCE = "TriggerFakeOut";

        /// <summary>
        /// The trigger name to run the medium sized win update of the token award fairy animation sequence.
        /// </summary>
        public const string ANIM_TRIGGER_TOKEN_AWARD_MEDIUM_WIN_SEQUENCE = "TriggerMediumWin";

        /// <summary>
        /// The trigger name to run the small sized win one update of the token award fairy animation sequence.
        /// </summary>
        public const string ANIM_TRIGGER_TOKEN_AWARD_SMALL_WIN_ONE_SEQUENCE = "TriggerSmallWin1";

        /// <summary>
        /// The trigger name to run the small sized win two update of the token award fairy animation sequence.
        /// </summary>
        public const string ANIM_TRIGGER_TOKEN_AWARD_SMALL_WIN_TWO_SEQUENCE = "TriggerSmallWin2";

        /// <summary>
        /// The trigger name to run the big sized win update of the token award fairy animation sequence.
        /// </summary>
        public const string ANIM_TRIGGER_TOKEN_AWARD_BIG_WIN_SEQUENCE = "TriggerBigWin";

        /// <summary>
        /// Give fairy's token award to user
        /// </summary>
        public const string TOKEN_AWARD_TASK_ID = "TokenFairyAwardTokenTask";

        /// <summary>
        /// The Mystery Token Fairy Token award 
        /// </summary>
        public const string TOKEN_AWARD_CONDITION_ID = "IsSpinResultTokenFairyAwardTokenCondition";

        /// <summary>
        /// Check fairy's multiplier award for user
        /// </summary>
        public const string MTF_STATE_TRANSITION_CONDITION_ID = "HasMTFTokenWin";

        /// <summary>
        /// The Mystery Token Fairy Token award constant 
        /// </summary>
        public const string SPIN_MTF_TOKEN_AWARD = "TOKEN";

        /// <summary>
        /// The Mystery Token Fairy Token values for prize quality.
        /// </summary>
        public const string SPIN_MTF_TOKEN_VALUES_KEY = "token";

        /// <summary>
        /// Multiplier award configuration key.
        /// </summary>
        public const string SPIN_RESULT_HAS_MTF_CONDITION_ID = "SpinResultHasMTF";

        /// <summary>
        /// The Mystery Token Fairy results field name, this refers to the REEL CONFIG name.
        /// </summary>
        public const string SPIN_RESULT_MTF_FIELD_NAME = "mtf";
        
        /// <summary>
        /// The name of the Token Fairy asset.
        /// </summary>
        public const string TOKENFAIRY_ASSET_NAME = "tokenfairy";
    }
}
