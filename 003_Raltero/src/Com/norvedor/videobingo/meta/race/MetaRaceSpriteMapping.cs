/*
 * Inspector data for the race metagame: a ScriptableObject holding per-id NPC sprites in three
 * states and per-id juice sprites, marked serializable so Unity can edit the arrays.
 */
using System;
using UnityEngine;

namespace com.norvedor.videobingo.meta.race
{
    [Serializable]
    public class NPCInfo
    {
        public int id;
        public Sprite metaNPCSprite;
        public Sprite disableNPCSprite;
        public Sprite enableNPCSprite;
    }
    
    [Serializable]
    public class JuiceInfo
    {
        public int id;
        public Sprite juiceSprite;
    }

    public class MetaRaceSpriteMapping : ScriptableObject
    {
        public NPCInfo[] npcInfo;
        public JuiceInfo[] juiceInfo;
    }
}
