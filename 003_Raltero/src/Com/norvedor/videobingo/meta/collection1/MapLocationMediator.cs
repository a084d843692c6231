/*
 * Connects one map location view to the metagame state. On each MapUpdate it reads that location's
 * entry status from the shared model, picks which state object the view shows and whether taps
 * count. A tap is forwarded as MapLocationClicked with the view's id only while both this location
 * and the progression panel are responsive, the latter tracked from
 * ProgressionPanelResponsiveness. A long press builds tooltip text from the location's config and
 * dispatches it through ShowTooltip. Listeners are added in OnInit and removed in Cleanup.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.collection1
{
  
    public class MapLocationMediator : VBSceneMediator
    {
        private MapLocationView _view;
        [Inject] public new MapLocationView view {get { return _view; } set { _view = value; base.view = _view;}}
        [Inject] public MapUpdate mapUpdate {get;set;}
        [Inject] public MapLocationClicked mapLocClicked {get;set;}
        [Inject] public MetagameCollection1Model metaModel {get;set;}
        [Inject] public MetagameCollectionAssets assetManager {get;set;}
        [Inject] public ProgressionPanelResponsiveness progResponsive {get;set;}
        [Inject] public ShowTooltip showTooltip {get;set;}
        [Inject] public CollectionsModel collectionsModel { get; set; }

        /// <summary>
        /// Set by OnMapUpdate: true only for InProgress and Completed locations; it starts false,
        /// so taps are ignored until the first map update.
        /// </summary>
        public bool Responsive{get;set;}

        /// <summary>
        /// Mirrors the last ProgressionPanelResponsiveness value; it starts true, so taps work
        /// before any such signal arrives.
        /// </summary>
        public bool PanelResponsive {get;set;}

        public override void OnInit()
        {
            Responsive = false;
            PanelResponsive = true;
            base.OnInit();
            // The view's InitView creates its Clicked and LongPressed signals, so it must run
            // before the listeners below are added.
            view.InitView();
            mapUpdate.AddListener(OnMapUpdate);
            view.Clicked.AddListener(OnCLicked);
            view.LongPressed.AddListener(OnLongPressed);
            progResponsive.AddListener(OnProgResponsive);
        }

        private void OnProgResponsive(bool val){
            PanelResponsive = val;
        }

        private void OnLongPressed(){
            // The tooltip is anchored one world unit above the location.
            Vector3 pos = new Vector3(0f,1f,0f)+view.transform.position;
            string tooltipText = "";

            // Both lookups index by view.id, which must be in range for locationsData and
            // puzzlesData; a null location entry shows no tooltip, and statuses without a case
            // below show nothing.
            MapLocationData locData = metaModel.mapData.locationsData[view.id];
            CollectionNode config = metaModel.puzzleSetData.puzzlesData[view.id].staticData.config;
            if(locData != null){
                switch(locData.status)
                {
                    case ENTRY_STATUS.None:
                        
                        tooltipText = $" {config.name} \n Locked ";
                        showTooltip.Dispatch(tooltipText,pos);
                        break;
                     
                   case ENTRY_STATUS.Unlocked:
                       {
                           // The remaining count uses the current puzzle's requirement, not this
                           // location's; e.g. 4 collected of 10 required shows 6, while 12
                           // collected stays at 0 instead of going negative.
                           CollectionNode newConfig = metaModel.puzzleSetData.puzzlesData[metaModel.currentPuzzleId].staticData.config;
                           int collLeft = 0;
                           if( collectionsModel.GetCollectiblesCount() <= newConfig.collectiblesRequired){
                               collLeft = newConfig.collectiblesRequired - collectionsModel.GetCollectiblesCount();
                           }
                           
                           tooltipText = $" {config.name} \n {collLeft} Tickets left ";
                            showTooltip.Dispatch(tooltipText,pos);
                       }

                        break; 
                   case ENTRY_STATUS.InProgress:
                       {
                           tooltipText = $"In progress";
                           showTooltip.Dispatch(tooltipText,pos);
                       }
                       break; 
                    case ENTRY_STATUS.Completed:{
                        tooltipText = $" {config.name} \n {Utility.FormatNumber((ulong)config.tokenAward)} Tokens \n Reward Collected! ";
                        showTooltip.Dispatch(tooltipText,pos);
                    }
                        break;

                }
            }
         }
        private void OnCLicked(){
             
            // Both flags must be true; a long press does not reach here because the view
            // dispatches Clicked only when no long press fired.
            if(PanelResponsive && Responsive)
                mapLocClicked.Dispatch(view.id);
        }

        private void OnMapUpdate(){

            MapLocationData locData = metaModel.mapData.locationsData[view.id];
            if(locData != null){
                // Unknown statuses fall through to the locked look. Unlocked looks open but stays
                // unresponsive, while InProgress shares that look yet accepts taps.
                switch(locData.status)
                {
                   case ENTRY_STATUS.None:
                   default:
                        Responsive = false;
                        view.UpdateObjectState(MapLocationView.ENUM_LOCATION_STATUS.LOCKED);
                        break;
                     
                   case ENTRY_STATUS.Unlocked:
                        Responsive = false;
                        view.UpdateObjectState(MapLocationView.ENUM_LOCATION_STATUS.UNLOCKED);
                        break; 
                   case ENTRY_STATUS.InProgress:
                        Responsive = true;
                        view.UpdateObjectState(MapLocationView.ENUM_LOCATION_STATUS.UNLOCKED);
                        break;
   
                    case ENTRY_STATUS.Completed:
                        Responsive = true;
                        view.UpdateObjectState(MapLocationView.ENUM_LOCATION_STATUS.COMPLETED);
                        break;

                }
            }

        }


     

        /// <summary>
        /// Each removal is attempted inside try, so any failure is logged and base.Cleanup still
        /// runs from finally.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                mapUpdate.RemoveListener(OnMapUpdate);
                view.Clicked.RemoveListener(OnCLicked);
                view.LongPressed.RemoveListener(OnLongPressed);
              
                progResponsive.RemoveListener(OnProgResponsive);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[MapLocationMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
        

    }
}
