/*
 * Orchestration task that asks the music controller to play one theme and completes at once. An
 * exception from base.Execute, the breadcrumb call or PlayMusic is logged as handled rather than
 * rethrown. Complete sits in finally, so it runs either way. Abort simply completes.
 */
using System;
using Frame.Logger;
using Frame.Orchestration;
using UnityEngine;

namespace Raltero.Modules.Audio
{
    public class PlayMusicTask : TimedAbstractTask, IAbortable
    {
        private readonly IMusicController _musicController;
        private readonly MusicTheme _theme;

        public PlayMusicTask(IMusicController musicController, MusicTheme theme)
        {
            _musicController = musicController;
            _theme = theme;
        }

        public override void Execute()
        {
            try
            {
                base.Execute();
                
                RalteroLog.LeaveBreadcrumbTrail();

                _musicController.PlayMusic(_theme);
            }
            catch (Exception e)
            {
                RalteroLog.LogHandledException(e);
            }
            finally
            {
                Complete();
            }
            
        }

        public void Abort()
        {
            Complete();
        }
    }
}
