/*
 * Tracks whether the game is paused, driven both by modal screens and by internal pause calls.
 * GamePaused is raised at once, while GameResumed is raised only after a 400 ms timer. An internal
 * pause blocks modal-driven resumes until InternalGameResume is called. Pausing again while the
 * resume timer is pending cancels the timer without raising GamePaused, because listeners were
 * never told about that resume.
 */
using System;
using Raltero.Common.Utils;
using Raltero.Services.ScreenManagerService;
using Raltero.Slots.GameIntegration.Model;
using UnityEngine;

namespace Raltero.Slots.GameIntegration.Handler
{
    public class GamePauseService : IGamePauseModel, IDisposable, IGamePauseService
    {
        public static readonly int RESUME_DELAY_MS = 400;

        public bool IsPaused { get; private set; }
        public event Action GamePaused;
        public event Action GameResumed;

        private IScreenModel _screenModel;
        /// <summary>
        /// Non-null only while a delayed resume is pending; Pause and Resume use it to detect that
        /// window.
        /// </summary>
        private IDisposable resumeTimeout;

        private bool _internalPause;
        private readonly TimeScheduler _timeScheduler;

        public GamePauseService(IScreenModel screenModel, TimeScheduler timeScheduler)
        {
            IsPaused = false;
            _screenModel = screenModel;
            _timeScheduler = timeScheduler;
            _screenModel.ModalStateChanged += OnModalStateChanged;
        }

        private void OnModalStateChanged(bool isModal){
            if(isModal){
                Pause();
            }else{
                Resume();
            }
        }

		public void InternalGamePause() 
        {
            _internalPause = true;
            Pause();
			
		}

        public void InternalGameResume() 
        {
            _internalPause = false;
            
            // Resumes only if no modal is open; if one is, closing the modal resumes the game
            // later.
            if (!_screenModel.ModalState) Resume();
        }
		
        private void Pause()
        {
            if (!IsPaused)
            {
                IsPaused = true;
                if(resumeTimeout != null){
                    resumeTimeout.Dispose();
                    resumeTimeout = null;
                }else{
                    GamePaused?.Invoke();
                }
            }
        }

        private void Resume()
        {
            // An internal pause outranks modal closes, which do nothing until InternalGameResume
            // clears the flag.
            if(_internalPause){
                return;
            }
            // The null check stops a second Resume from starting another timer while one is
            // already pending.
            if(IsPaused && resumeTimeout == null)
            {
                IsPaused = false;
                resumeTimeout = _timeScheduler.StartTimer(TimeSpan.FromMilliseconds(RESUME_DELAY_MS), () =>
                {
                    GameResumed?.Invoke();
                    resumeTimeout = null;
                }, true);
            }
        }

        public void Dispose()
        {
            GamePaused = null;
            GameResumed = null;
            _screenModel.ModalStateChanged -= OnModalStateChanged;
            
			if(resumeTimeout !=null){
				resumeTimeout.Dispose();
				resumeTimeout = null;
			}
        }
    }
}
