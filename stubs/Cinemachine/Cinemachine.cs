// Stand-in for Cinemachine (Unity camera rig package): virtual cameras, state-driven camera, tracked dolly, extensions.
// No camera rendering runs here: an extension's pipeline callback runs only when a virtual camera's UpdateCameraState is called.
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    public interface ICinemachineCamera
    {
        string Name { get; }
    }

    /// <summary>The pose a virtual camera computes; OrientationCorrection is applied on top of the raw orientation.</summary>
    public struct CameraState
    {
        public Vector3 RawPosition;
        public Quaternion RawOrientation;
        public Quaternion OrientationCorrection;

        public static CameraState Default => new CameraState
        {
            RawOrientation = Quaternion.identity,
            OrientationCorrection = Quaternion.identity
        };

        public Quaternion FinalOrientation => RawOrientation * OrientationCorrection;
    }

    public static class CinemachineCore
    {
        public enum Stage { Body, Aim, Noise, Finalize }
    }

    public abstract class CinemachineComponentBase : MonoBehaviour
    {
    }

    public class CinemachineTrackedDolly : CinemachineComponentBase
    {
        public float m_PathPosition;
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour, ICinemachineCamera
    {
        private readonly List<CinemachineExtension> _extensions = new List<CinemachineExtension>();

        public string Name => name;

        public CameraState State { get; private set; } = CameraState.Default;

        internal void AddExtension(CinemachineExtension extension)
        {
            if (!_extensions.Contains(extension))
            {
                _extensions.Add(extension);
            }
        }

        internal void RemoveExtension(CinemachineExtension extension) => _extensions.Remove(extension);

        /// <summary>Runs every pipeline stage through the enabled extensions and keeps the result in State.</summary>
        public void UpdateCameraState(float deltaTime)
        {
            var state = CameraState.Default;
            state.RawPosition = transform.position;
            state.RawOrientation = transform.rotation;
            foreach (CinemachineCore.Stage stage in System.Enum.GetValues(typeof(CinemachineCore.Stage)))
            {
                foreach (var extension in _extensions.ToArray())
                {
                    if (extension != null && extension.enabled)
                    {
                        extension.InvokePostPipelineStageCallback(this, stage, ref state, deltaTime);
                    }
                }
            }

            State = state;
        }
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            return GetComponentInChildren<T>();
        }
    }

    /// <summary>Shows one child camera at a time; LiveChild is the one currently shown.</summary>
    public class CinemachineStateDrivenCamera : CinemachineVirtualCameraBase
    {
        public ICinemachineCamera LiveChild { get; set; }
    }

    /// <summary>Hooks into the virtual camera on the same object when it wakes.</summary>
    public abstract class CinemachineExtension : MonoBehaviour
    {
        public CinemachineVirtualCameraBase VirtualCamera { get; private set; }

        protected virtual void Awake()
        {
            VirtualCamera = GetComponent<CinemachineVirtualCameraBase>();
            if (VirtualCamera != null)
            {
                VirtualCamera.AddExtension(this);
            }
        }

        protected virtual void OnDestroy()
        {
            if (VirtualCamera != null)
            {
                VirtualCamera.RemoveExtension(this);
            }
        }

        internal void InvokePostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
            PostPipelineStageCallback(vcam, stage, ref state, deltaTime);
        }

        protected abstract void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime);
    }
}
