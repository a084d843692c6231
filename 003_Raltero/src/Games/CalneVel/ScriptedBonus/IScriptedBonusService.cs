/*
 * Lists scripted and active bonus names, starts a new game, and reports a named bonus award with
 * its parameters.
 */
using System.Collections.Generic;

namespace Games.CalneVel.ScriptedBonus
{
    public interface IScriptedBonusService
    {
        List<string> GetScriptedBonuses();
        List<string> GetActiveBonuses();
        void StartNewGame();
        void ReportBonusAwarded(string name, ScriptedBonusReportParams repParams);
    }
}
