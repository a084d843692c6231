/*
 * Implements IScriptedBonusService with no behavior: both bonus queries return a new empty list on
 * each call, while starting a game and reporting an awarded bonus do nothing.
 */
using System.Collections.Generic;

namespace Games.CalneVel.ScriptedBonus
{
    public class ScriptedBonusService : IScriptedBonusService
    {
        public List<string> GetScriptedBonuses()
        {
            return new List<string>();
        }
            
        public List<string> GetActiveBonuses()
        {
            return new List<string>();
        }
        
        public void StartNewGame()
        {
        }
        
        public void ReportBonusAwarded(string name, ScriptedBonusReportParams repParams)
        {
        }
    }
}
