/*
 * Reports which slot a ball landed in: on trigger entry it tells the injected service its slot
 * number, deactivates itself so it gets no further trigger events, then asks the service to turn
 * off reward triggers.
 */
using UnityEngine;

using Zenject;
using Raltero.Modules;
using Raltero.Modules.MillionaireMachine;

public class WinomaticDetectBall : MonoBehaviour 
{
	public static readonly string SWRVE_MILLIONAIRE_MACHINE_BALL_WON_CUSTOM_EVENT = "millionairemachine.ball-won";
	public int SlotNumber = 0; 
	private IMillionaireMachineService _millionaireMachineService;

	[Inject]
	public void Init(IMillionaireMachineService millionaireMachineService)
	{
		_millionaireMachineService = millionaireMachineService;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		_millionaireMachineService.SetWinningSlot(SlotNumber);
		gameObject.SetActive(false);
		_millionaireMachineService.TurnOffRewardTriggers();
	}
}
