/*
 * Signal types for the race metagame, whose generic arguments give each payload.
 * RaceLevelCompletionSignal and RaceCharSelectedSignal share the bool, int payload that
 * OnMetaRaceNodeCompletionCommand receives, and MetaRaceSpinResultCommand dispatches
 * ProcessResultSignal. MetagameRace binds the rest as single instances so dispatchers and
 * listeners share one object.
 */
using UnityEngine;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.race
{
    public class ProcessResultSignal : Signal
    {
    }
    
    public class OnLoadNewLevelSignal : Signal
    {
    }
    
    public class RaceLevelCompletionSignal : Signal<bool, int>
    {
    }

    public class RaceCharSelectedSignal : Signal<bool, int>
    {
    }

    public class ShowCoinAwardSignal : Signal<int, int>
    {
    }
    
    public class StartNPCMovementSignal : Signal<int, bool>
    {
    }
    
    public class NPCMovementCompleteSignal : Signal
    {
    }

    public class MapMovementSignal : Signal
    {
    }

    public class ShowCharacterSelectionSignal : Signal
    {
    }

    public class ShowBetMeterSignal : Signal
    {
    }
    
    public class StartCharDrinkAnimSignal : Signal
    {
    }

    public class OnUpdateBetMeterSignal : Signal<int, bool>
    {
    }

    public class UpdateCollectiblesCountersSignal : Signal
    {
    }

    public class RaceRewardPanelClosedSignal : Signal
    {
    }
    
    public class RaceCoinSpawnSignal : Signal<int, int>
    {
    }
}
