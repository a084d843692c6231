using System;
using System.Collections;
using Frame.Balance;
using UnityEngine;
using Zenject;

/// <summary>
/// A medallion in the scene that the player taps to pick, or that collects itself after a
/// delay once SetAutollectCollectParameters is called. Collecting adds balanceAdjustValue to the
/// medallion balance when asked to, runs the callbacks and removes the object.
/// </summary>
public class PickableMedallion : MonoBehaviour
{
	private const string MedallionBalanceId = "medallion";

	public long balanceAdjustValue = 1;

	/// <summary>
	/// Raised when the player picks the medallion by hand.
	/// </summary>
	public Action OnMedallionPicked;

	private IBalanceService _balanceService;
	private bool _collected;

	[InjectOptional]
	public void Init(IBalanceService balanceService)
	{
		_balanceService = balanceService;
	}

	/// <summary>
	/// Collects the medallion after delay seconds. onAutoCollectFallback runs instead when the
	/// medallion is inactive and cannot wait for the delay.
	/// </summary>
	public void SetAutollectCollectParameters(float delay = 0f, bool updateBalance = false,
		Action<PickableMedallion> onCollectCallback = null, Action onFinishedCallback = null,
		Action onAutoCollectFallback = null)
	{
		if (!gameObject.activeInHierarchy)
		{
			onAutoCollectFallback?.Invoke();
			return;
		}
		StartCoroutine(AutoCollect(delay, updateBalance, onCollectCallback, onFinishedCallback));
	}

	/// <summary>
	/// Called from the medallion's button or collider when tapped.
	/// </summary>
	public void Pick()
	{
		if (_collected)
			return;
		OnMedallionPicked?.Invoke();
	}

	private IEnumerator AutoCollect(float delay, bool updateBalance, Action<PickableMedallion> onCollectCallback, Action onFinishedCallback)
	{
		if (delay > 0f)
			yield return new WaitForSeconds(delay);
		if (_collected)
			yield break;
		_collected = true;
		if (updateBalance && _balanceService != null)
			_balanceService.UpdateBalanceAsync(MedallionBalanceId, balanceAdjustValue);
		onCollectCallback?.Invoke(this);
		onFinishedCallback?.Invoke();
		Destroy(gameObject);
	}
}
