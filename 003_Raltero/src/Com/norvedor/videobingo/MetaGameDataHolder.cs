/*
 * Declares two mini-game contracts: a root that hands out its session state, and spin parameters
 * covering the current level, node and game completion, the TLC FTUE flag, the chosen option, type
 * and engine names, and level status. SortedDictionary keeps that level status in ascending key
 * order.
 */
using System;
using System.Collections.Generic;
using com.norvedor.videobingo.meta;

namespace com.norvedor.videobingo
{ 

    public interface IMiniGameRoot
    {
        IMesmoSessionState GetMesmoSessionState();
    }

    public interface IMiniGameSpinParams
    {
        void SetCurrentNodeComplete();
        bool IsTlcFTUEActive();
        void SetTlcFTUEActive(bool value);
        int GetCurrentMetagameLevel();
        void SetOption(E_MetaGameOptions option);
        string GetMiniGameType();
        string GetMiniGameEngine();
        void SetMiniGameEngine(string name);
        void SetMiniGameType(string name);

        Boolean IsMetaGameComplete();

        SortedDictionary<int, string> GetLevelStatus();
    }
        
}
