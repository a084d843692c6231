/*
 * View for the help dialog. It holds three inspector-assigned pools of screen objects plus the
 * screensToShow list that the mediator fills from them. It shows exactly one entry of
 * screensToShow at a time and tracks that entry in _runningIndex. Its button handlers only
 * dispatch signals, and the mediator decides the paging. InitView must run before Load, Unload or
 * GoTo, because it creates the list that all three index into.
 */
using com.norvedor.videobingo.zenject;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class HelpScreenDialogView : DialogSceneView
    {
        public Signal nextClickSignal = new Signal();
        public Signal prevClickSignal = new Signal();
        public Signal closeClickSignal = new Signal();

        public List<GameObject> screensMaingame;
        public List<GameObject> screensMetagame;
        public List<GameObject> screensMainPhoneOnly;
        public int availableScreens { get; set; }
        public List<GameObject> screensToShow { get; set; }

        public Button NextButton;
        public Button PrevButton;

        
        /// <summary>
        /// Index in screensToShow of the screen currently active. It is kept separately from the
        /// mediator's page counter, and GoTo moves both in step.
        /// </summary>
        int _runningIndex;
        public override bool InitView()
        {
            screensToShow = new List<GameObject>();
            return base.InitView();
        }

        /// <summary>
        /// Every pooled screen is hidden first, and then only the first chosen screen is shown.
        /// screensToShow needs at least one entry here, or the index throws.
        /// </summary>
        public override void Load()
        {
            base.Load();
            foreach(var item in screensMaingame)
            {
                item.SetActive(false);
            }
            foreach (var item in screensMetagame)
            {
                item.SetActive(false);
            }
            foreach (var item in screensMainPhoneOnly)
            {
                item.SetActive(false);
            }
            _runningIndex = 0;
            screensToShow[_runningIndex].SetActive(true);
        }
        public override void Cleanup()
        {
            try
            {
                foreach(var item in screensMaingame)
                {
                    Destroy(item);
                }
                foreach (var item in screensMetagame)
                {
                    Destroy(item);
                }
                foreach (var item in screensMainPhoneOnly)
                {
                    Destroy(item);
                }
                // screensToShow is null if InitView never ran, so it is checked before its entries
                // are destroyed.
                if(screensToShow != null)
                {
                    foreach(var item in screensToShow)
                    {
                        Destroy(item);
                    }
                }
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[[HelpScreenDialogView]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
            
        }
        
        public override void Unload()
        {
            base.Unload();
            // Hides whichever screen is currently showing.
            screensToShow[_runningIndex].SetActive(false);
        }

        /// <summary>
        /// Reports HIGH as this dialog's priority to the dialog system.
        /// </summary>
        public override ENUM_DIALOG_PRIORITY priority()
        {
            return ENUM_DIALOG_PRIORITY.HIGH;
        }

        public void OnNextClick()
        {
            nextClickSignal.Dispatch();
        }

        public void OnPrevClick()
        {
            prevClickSignal.Dispatch();
        }

        public void OnCloseClick()
        {
            closeClickSignal.Dispatch();
        }

        public void GoTo(int index)
        {
            // Indexes at or beyond availableScreens are ignored. For example, with 4 screens,
            // GoTo(4) changes nothing. The caller keeps the index at zero or above.
            if(index < availableScreens)
            {
                screensToShow[_runningIndex].SetActive(false);
                _runningIndex = index;
                screensToShow[_runningIndex].SetActive(true);
            }
            
        }
    }
}
