/*
 * One screen group of the progression map, which shows or hides itself, at once or with a fade,
 * depending on the current puzzle in the shared model.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta.collection1
{
    public class MapLocationGroupView : VBSceneView
    {
        public int Extra;
        public MetagameCollection1Model metaModel;

        public override bool InitView()
        {

            return base.InitView();
        }

        
        internal void ShowQuick()
        {
            gameObject.SetActive(true);
        }
        internal void HideQuick()
        {
            gameObject.SetActive(false);
        }


        internal void ShowAnimate()
        {
            ShowQuick();
            MetaUtility.AnimateAlpha(gameObject, 0, 1f, 2f, null, LeanTweenType.easeOutCirc);
        }

        /// <summary>
        /// Acts only while the metagame is unfinished and Extra is positive; e.g. currentPuzzleId 9
        /// fades in over 2 s, 12 shows at once, 4 hides, and with Extra 0 nothing changes.
        /// </summary>
        public void UpdateSinglePageMap()
        {
            if(!metaModel.metagameComplete && Extra > 0 ){
                if(metaModel.currentPuzzleId == 9){
                    ShowAnimate();
                }
                else if(metaModel.currentPuzzleId > 9){
                    ShowQuick();
                }else{
                    HideQuick();
                }

            }
        }
    }
}
