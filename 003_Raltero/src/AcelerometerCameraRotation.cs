/*
 * Tilts the aim of a Cinemachine camera according to how the device is held. On each Aim stage it
 * reads Input.acceleration, rotates that vector 45° about X, scales it, and clamps each axis to
 * [-1, 1]. The two clamped values go through curves to become yaw and pitch angles. The stored
 * rotation eases toward those angles and is multiplied into OrientationCorrection. Nothing is
 * applied on tablets or while modal screens are open or waiting, and the injected screen model
 * must be set before the first callback.
 */
using Cinemachine;
using Frame.ScreenManagement;
using UnityEngine;
using Zenject;

public class AcelerometerCameraRotation : CinemachineExtension
{
    [SerializeField]
    private float _deviceAccelerationMultiplier = 2f;

    [SerializeField]
    private float _maxVerticalAxisRotation;
    [SerializeField]
    private float _maxHorizontalAxisRotation;

    [SerializeField]
    private float _rotationSpeed = 2f;

    [SerializeField]
    private AnimationCurve _verticalAxisRotationCurve;
    [SerializeField]
    private AnimationCurve _horizontalAxisRotationCurve;

    private IScreenModel _screenModel;
    private Quaternion _targetQuaternion = Quaternion.identity;
    /// <summary>
    /// Kept between frames so the easing continues smoothly. On skipped frames it is neither
    /// updated nor applied, so it keeps its last value.
    /// </summary>
    private Quaternion _currentRotation = Quaternion.identity;

    [Inject]
    private void Init(IScreenModel model)
    {
        _screenModel = model;
    }


    protected override void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
    {
        if (_screenModel.IsTablet)
        {
            return;
        }
                
        if (_screenModel.ModalState || _screenModel.AreModalScreensWaiting)
        {
            return;
        }
        
        if (stage != CinemachineCore.Stage.Aim)
        {
            return;
        }

        var accelerationRaw = Input.acceleration;
        var targetVertical = 0f;
        var targetHorizontal = 0f;

        // For example, a flat-lying reading of (0, 0, -1) rotated 45° about X picks up a Y
        // component of about -0.71 before scaling.
        accelerationRaw = Quaternion.AngleAxis(45, Vector3.right) * accelerationRaw;
        accelerationRaw *= _deviceAccelerationMultiplier;

        // Acceleration X drives yaw (the Euler Y slot) and is negated. With multiplier 2, an X of
        // 0.3 becomes 0.6, which is evaluated on the curve and scaled by the maximum vertical
        // rotation.
        targetVertical = _verticalAxisRotationCurve.Evaluate(Mathf.Clamp(accelerationRaw.x, -1f, 1f)) * _maxVerticalAxisRotation * -1;
        targetHorizontal = _horizontalAxisRotationCurve.Evaluate(Mathf.Clamp(accelerationRaw.y, -1f, 1f)) * _maxHorizontalAxisRotation;

        _targetQuaternion = Quaternion.Euler(targetHorizontal, targetVertical, 0);
        // The blend factor is deltaTime times speed, about 0.016 × 2 = 0.032 at 60 fps, so
        // convergence depends on frame rate. A factor of 1 or more snaps straight to the target.
        _currentRotation = Quaternion.Lerp(_currentRotation, _targetQuaternion, deltaTime * _rotationSpeed);
        state.OrientationCorrection *= _currentRotation;
    }
}
