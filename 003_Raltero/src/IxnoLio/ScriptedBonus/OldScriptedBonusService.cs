/*
 * Scripted bonus service that reports itself disabled and returns no scripted bonuses. It keeps a
 * list of active bonus ids, which GetActiveBonuses turns into result text through idToResult. It
 * also keeps a dirty flag that starts true and is set again by StartNewGame, and a helper that
 * rolls against a probability.
 */
using System.Collections.Generic;
using Games.CalneVel.Config;
using Games.CalneVel.Config.Client;
using Games.CalneVel.Data;
using Games.CalneVel.Model;
using Games.CalneVel.ScriptedBonus;
using UnityEngine;
using Zenject;

namespace IxnoLio.ScriptedBonus
{
    public class OldScriptedBonusService : MonoBehaviour, Games.CalneVel.ScriptedBonus.IScriptedBonusService
    {
        public bool Enabled {
            get { return false;}
        }

        public Component BonusServiceConfig;
        public Component BonusServiceSave;
        public Component BonusServiceReport;

        public bool debugMode = false;
        public bool BonusesDirty
        {
            get
            {
                return bonusesDirty;
            }
            set
            {
                bonusesDirty = value;
            }
        }

        private List<string> activeBonuses = new List<string>();

        private bool bonusesDirty = true;
        Dictionary<string, List<string>> resultToId;
        Dictionary<string, string> idToResult;

        void Start()
        {
        }

        public virtual List<string> GetScriptedBonuses() {
            return new List<string>();
        }

        public virtual List<string> GetActiveBonuses() {
            List<string> activeBonusesText = new List<string>();
            for (int i = 0; i < activeBonuses.Count; i++) {
                // Keeps list order. An id missing from idToResult throws KeyNotFoundException.
                activeBonusesText.Add(idToResult[activeBonuses[i]]);
            }
            return activeBonusesText;
        }

        public virtual void StartNewGame() {
            bonusesDirty = true;
        }

        public virtual void ReportBonusAwarded(string bonusResult, ScriptedBonusReportParams rp) {
        }

        bool CalculateProbability(float probability)
        {
            var roll = Random.Range(0f, 1f);
            // Random.Range(0f, 1f) can return 0, and 0 <= 0 would pass, so a zero probability is
            // rejected before the comparison.
            if (probability == 0f)
            {
                LogMessage("Calculating Probability on a " + probability + " probability: " + false);
                return false;
            }
            else
            {
                // For 0.25 the roll passes when it lands at or below 0.25. A probability of 1
                // always passes, since the roll never exceeds 1.
                bool result = roll <= probability;
                LogMessage("Calculating Probability on a " + probability + " probability: " + (result));
                return result;
            }
        }

        public static void LogMessage(string message)
        {
        }
    }
}
