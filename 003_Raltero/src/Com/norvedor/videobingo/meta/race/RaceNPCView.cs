/*
 * Scene view holding what a race character needs: its character, collectible and crowd Spine
 * animations, the track view, the start and finish points, and names used to build animation and
 * sound names. It shows or hides the character or its collectible animation by toggling
 * GameObjects. It also records the position index the mediator reports.
 */
using com.first.common;
using Com.Rank.RALTERO.NetworkLog;
using UnityEngine;
using Spine.Unity;

namespace com.norvedor.videobingo.meta.race
{
    public class RaceNPCView : VBSceneView
    {
        public SkeletonAnimation NPCAnim;
        public SkeletonAnimation collectibleAnim;
        public SkeletonAnimation crowdAnim;
        
        public RaceTrackView raceTrackView;
        
        public Transform startPoint;
        public Transform finishPoint;
        
        /// <summary>
        /// Prefix for animation names; the mediator appends _Idle, _Run and _Finish to it.
        /// </summary>
        public string npcName;
        public string juiceAnimName;
        public string npcFinishSound;
        /// <summary>
        /// Written only through UpdateNPCCurrentPosition with the mediator's position index.
        /// </summary>
        public int currentPosition;
        public int id;
        public int rowId;

        public override bool InitView()
        {
            base.InitView();
            return true;
        }

        public void ShowCollectibleAnim()
        {
            collectibleAnim.gameObject.SetActive(true);
        }

        public void HideCollectibleAnim()
        {
            collectibleAnim.gameObject.SetActive(false);
        }
        
        public void ShowNPC()
        {
            gameObject.SetActive(true);
        }

        public void HideNPC()
        {
            gameObject.SetActive(false);
        }

        public void UpdateNPCCurrentPosition(int pos)
        {
            currentPosition = pos;
        }

        public override void Cleanup()
        {
            base.Cleanup();
            
        }
    }
}
