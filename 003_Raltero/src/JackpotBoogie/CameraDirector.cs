/*
 * Moves the GameObject it is attached to between camera poses copied from reference cameras, one
 * pose per location value. Location requests arrive as typed events subscribed in Awake and
 * dropped in OnDestory, and each handler only enqueues a location. Update takes at most one queued
 * request per frame, and only while no transition is running. Leaving the GameIntro location
 * starts from the ReelStart pose and eases to the target with iTween, while every other change
 * snaps at once. The Flags state tracks running motions, and EndTransition is queued once that
 * state is back to Inactive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace JackpotBoogie
{
    public class CameraDirector : MonoBehaviour
    {
        // Listing of all camera locations, and the values they hold
        [SerializeField]
        public List<CameraPoint> cameraPoints = new List<CameraPoint>();

        /// <summary>
        /// Duration in seconds of the eased move used when leaving GameIntro; it is read when a
        /// move starts, so a change affects only later moves.
        /// </summary>
        public float cameraMoveTime
        {
            get { return _cameraMoveTime; }
            set { _cameraMoveTime = value; }
        }

        [SerializeField]
        private float _cameraMoveTime = 1.5f;
        /// <summary>
        /// When set, each change of location also copies the target reference camera's depth onto
        /// this object's Camera component, which must then exist.
        /// </summary>
        [SerializeField]
        private bool changeDepth;

        /// <summary>
        /// Pending location requests, served first in first out by Update; requests made during a
        /// move wait here until it finishes.
        /// </summary>
        private Queue<CameraLocations> _queue = new Queue<CameraLocations>();
        private TransitionState _state;
        private CameraLocations _currLocation = CameraLocations.Reels;
        /// <summary>
        /// Location in effect before the latest change; GotoLastLocation re-queues it, so two such
        /// requests served one after the other swing between the same two locations.
        /// </summary>
        private CameraLocations _lastLocation;

        /// <summary>
        /// BeginTransition and EndTransition are queued by this class around a change of location;
        /// GotoLastLocation is only listened for.
        /// </summary>
        public enum Events
        {
            BeginTransition = 1,
            EndTransition,
            GotoLastLocation
        }

        /// <summary>
        /// Bit flags so moving and rotating can be cleared separately by their completion
        /// callbacks; only Inactive, with no bit set, lets Update start the next request.
        /// </summary>
        [Flags]
        private enum TransitionState
        {
            Inactive = 0,
            Moving = 1,
            Rotating = 2
        }

        /// <summary>
        /// Subscribes one handler per location plus GotoLastLocation, then snaps straight to the
        /// Reels pose, so cameraPoints must hold a Reels entry with a camera before Awake runs.
        /// </summary>
        protected virtual void Awake()
        {
            EventManagerTyped.Subscribe<CameraLocations>(CameraLocations.Minigame, Event_SnapToMinigame);
            EventManagerTyped.Subscribe<CameraLocations>(CameraLocations.MinigameDJ, Event_SnapToMinigameDJ);
            EventManagerTyped.Subscribe<CameraLocations>(CameraLocations.MinigameBalloon, Event_SnapToMinigameBalloon);
            EventManagerTyped.Subscribe<CameraLocations>(CameraLocations.MinigamePartyFoul, Event_SnapToMinigamePartyFoul);
            EventManagerTyped.Subscribe<CameraLocations>(CameraLocations.MinigameStarPrize, Event_SnapToMinigameStarPrize);
            EventManagerTyped.Subscribe<CameraLocations>(CameraLocations.MinigameIntro, Event_SnapToMinigameIntro);
            EventManagerTyped.Subscribe<CameraLocations>(CameraLocations.MinigameFanfare, Event_SnapToMinigameFanfare);
            EventManagerTyped.Subscribe<CameraLocations>(CameraLocations.Reels, Event_SnapToReels);
            EventManagerTyped.Subscribe<CameraLocations>(CameraLocations.Paytable, Event_SnapToPaytable);
            EventManagerTyped.Subscribe<CameraLocations>(CameraLocations.GameIntro, Event_SnapToIntro);
            EventManagerTyped.Subscribe<Events>(Events.GotoLastLocation, Event_LastLocation);

            var reels = cameraPoints.Find(t => { return t.loc == CameraLocations.Reels; });

            gameObject.transform.rotation = reels.camera.transform.rotation;
            gameObject.transform.position = reels.camera.transform.position;
        }

        /// <summary>
        /// Unity's destroy callback forwards to OnDestory, which subclasses may override.
        /// </summary>
        private void OnDestroy()
        {
            OnDestory();
        }

        /// <summary>
        /// Removes the same eleven subscriptions made in Awake; an override should call the base so
        /// the handlers do not stay registered.
        /// </summary>
        protected virtual void OnDestory()
        {
            EventManagerTyped.Unsubscribe<CameraLocations>(CameraLocations.Minigame, Event_SnapToMinigame);
            EventManagerTyped.Unsubscribe<CameraLocations>(CameraLocations.MinigameDJ, Event_SnapToMinigameDJ);
            EventManagerTyped.Unsubscribe<CameraLocations>(CameraLocations.MinigameBalloon, Event_SnapToMinigameBalloon);
            EventManagerTyped.Unsubscribe<CameraLocations>(CameraLocations.MinigamePartyFoul, Event_SnapToMinigamePartyFoul);
            EventManagerTyped.Unsubscribe<CameraLocations>(CameraLocations.MinigameStarPrize, Event_SnapToMinigameStarPrize);
            EventManagerTyped.Unsubscribe<CameraLocations>(CameraLocations.MinigameFanfare, Event_SnapToMinigameFanfare);
            EventManagerTyped.Unsubscribe<CameraLocations>(CameraLocations.Reels, Event_SnapToReels);
            EventManagerTyped.Unsubscribe<CameraLocations>(CameraLocations.Paytable, Event_SnapToPaytable);
            EventManagerTyped.Unsubscribe<CameraLocations>(CameraLocations.MinigameIntro, Event_SnapToMinigameIntro);
            EventManagerTyped.Unsubscribe<CameraLocations>(CameraLocations.GameIntro, Event_SnapToIntro);
            EventManagerTyped.Unsubscribe<Events>(Events.GotoLastLocation, Event_LastLocation);
        }

        // Event Listeners RE: Minigame Durations for returning the original camera angle
        private void Event_SnapToIntro()
        {
            GoToCameraLoc(CameraLocations.GameIntro);
        }

        private void Event_SnapToMinigame()
        {
            GoToCameraLoc(CameraLocations.Minigame);
        }

        private void Event_SnapToMinigameDJ()
        {
            GoToCameraLoc(CameraLocations.MinigameDJ);
        }

        private void Event_SnapToMinigameIntro()
        {
            GoToCameraLoc(CameraLocations.MinigameIntro);
        }


        private void Event_SnapToMinigameFanfare()
        {
            GoToCameraLoc(CameraLocations.MinigameFanfare);
        }

        private void Event_SnapToMinigameBalloon()
        {
            GoToCameraLoc(CameraLocations.MinigameBalloon);
        }

        private void Event_SnapToMinigamePartyFoul()
        {
            GoToCameraLoc(CameraLocations.MinigamePartyFoul);
        }

        private void Event_SnapToMinigameStarPrize()
        {
            GoToCameraLoc(CameraLocations.MinigameStarPrize);
        }

        private void Event_SnapToReels()
        {
            GoToCameraLoc(CameraLocations.Reels);
        }
        private void Event_PullBackOnReels()
        {
            GoToCameraLoc(CameraLocations.ReelsPulledBack);
        }
        private void Event_PullInOnReels()
        {
            GoToCameraLoc(CameraLocations.ReelsPulledIn);
        }

        private void Event_SnapToPaytable()
        {
            GoToCameraLoc(CameraLocations.Paytable);
        }

        /// <summary>
        /// Queues the last location as it stands when the event arrives, not when the request is
        /// served.
        /// </summary>
        private void Event_LastLocation()
        {
            GoToCameraLoc(_lastLocation);
        }

        /// <summary>
        /// Only enqueues; nothing moves until an Update with no transition running.
        /// </summary>
        private void GoToCameraLoc(CameraLocations loc)
        {
            _queue.Enqueue(loc);
        }

        private void Update()
        {
            // Serves at most one request per frame, so two events raised in one frame take effect
            // over two frames.
            if (_state == TransitionState.Inactive && _queue.Count > 0)
            {
                var location = _queue.Dequeue();

                // Current and last are updated before the pose is applied, so the GameIntro test
                // below sees the location being left.
                _lastLocation = _currLocation;
                _currLocation = location;

                // Each requested location needs an entry in cameraPoints; Find returns the first
                // match, so later duplicates are ignored.
                var point = cameraPoints.Find(t => { return t.loc == location; });

                // Example: going from GameIntro to Reels, the object jumps to the ReelStart pose,
                // then eases to the Reels camera over cameraMoveTime seconds.
                if (_lastLocation == CameraLocations.GameIntro)
                {
                    var reelStart = cameraPoints.Find(t => { return t.loc == CameraLocations.ReelStart; });

                    gameObject.transform.rotation = reelStart.camera.transform.rotation;
                    gameObject.transform.position = reelStart.camera.transform.position;

                    // BeginTransition is queued only on this eased path; a snap goes straight to
                    // EndTransition.
                    EventManagerTyped.Queue(Events.BeginTransition);

                    // Set before the tween starts so Update serves nothing else and the
                    // TryRaiseEndTranstion call below queues nothing until TransitionComplete
                    // clears the bit.
                    _state = TransitionState.Moving;

                    var time = cameraMoveTime;

                    // iTween moves toward the target camera's transform with ease-out and, when
                    // done, calls TransitionComplete on this gameObject.
                    iTween.MoveTo(gameObject,
                        iTween.Hash(
                            "position", point.camera.transform,
                            "time", time,
                            "easetype", iTween.EaseType.easeOutQuad,
                            "oncomplete", "TransitionComplete",
                            "oncompletetarget", gameObject));
                }
                else
                {
                    // Snap path: the pose is copied in one frame, with no BeginTransition.
                    gameObject.transform.rotation = point.camera.transform.rotation;
                    gameObject.transform.position = point.camera.transform.position;
                }

                if (changeDepth)
                {
                    GetComponent<Camera>().depth = point.camera.depth;
                }

                // With no motion pending, this queues EndTransition right after a snap; after a
                // tween has started the state is Moving and nothing is queued yet.
                TryRaiseEndTranstion();
            }
        }

        /// <summary>
        /// Called by iTween when the move finishes; it clears only the Moving bit, so a set
        /// Rotating bit would still hold off EndTransition.
        /// </summary>
        private void TransitionComplete()
        {
            _state &= ~TransitionState.Moving;
            TryRaiseEndTranstion();
        }

        private void RotationComplete()
        {
            _state &= ~TransitionState.Rotating;
            TryRaiseEndTranstion();
        }

        /// <summary>
        /// Queues EndTransition only when no motion bit remains set.
        /// </summary>
        private void TryRaiseEndTranstion()
        {
            if (_state == TransitionState.Inactive)
            {
                EventManagerTyped.Queue(Events.EndTransition);
            }
        }
    }

    /// <summary>
    /// Inspector-editable pairing of a location value with a reference camera whose transform and
    /// depth give that location's pose.
    /// </summary>
    [Serializable]
    public sealed class CameraPoint
    {
        [SerializeField]
        private Camera _camera;

        [SerializeField]
        private CameraLocations _loc;

        public Camera camera
        {
            get { return _camera; }
            set { _camera = value; }
        }

        public CameraLocations loc
        {
            get { return _loc; }
            set { _loc = value; }
        }
    }
}
