/*
 * Shows and hides one of three popups over a dimmed background, scaling each in and out with
 * iTween. Start adds a translucent black Image to this object as the dimmer, so Display and Hide
 * need Start to have run. Display grows a popup from 5% scale and remembers it as current; Hide
 * shrinks that popup, then after the animation time deactivates it and turns off the dimmer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Raltero.Modules.MillionaireMachine;
using Zenject;

public class WinomaticPopups : MonoBehaviour 
{
	public static WinomaticPopups Inst;

    public string playNowMessage;
	private const float animTime = 0.75f;
	
	[SerializeField] private RectTransform PopupFreeDrop;
	[SerializeField] private RectTransform PopupWelcome;
	[SerializeField] private RectTransform PopupHelpDialog;
	[SerializeField] private Text WelcomeText;
	
	private RectTransform CurrentPopup;
	private IMillionaireMachineModel _millionaireMachineModel;
	private Image dimmedBG;

	[Inject]
	public void Init(IMillionaireMachineModel millionaireMachineModel)
	{
		_millionaireMachineModel = millionaireMachineModel;
	}

	void Awake()
	{
		if (Inst == null)
			Inst = this;
	}

	void Start()
	{
		dimmedBG = gameObject.AddComponent<Image>();
        dimmedBG.color = new Color() { r = 0f, g = 0f, b = 0f, a = 0.63f };
        dimmedBG.enabled = false;
    }
	
	void OnDestroy ()
	{
		Inst = null;
	}
	
	public void ShowFreeDrop ()
	{
		Display(PopupFreeDrop);
	}

	public void ShowHelp()
	{
		Display(PopupHelpDialog);
	}
	
	public void ShowWelcome ()
	{
		WelcomeText.text = playNowMessage;
		Display(PopupWelcome);
	}
	
	private void Display (RectTransform popup)
	{
		CurrentPopup = popup;
		popup.gameObject.SetActive(true);
		dimmedBG.enabled = true;
		popup.localScale = Vector3.one * 0.05f;
		// The target scale is Vector3.one times animTime, so the popup settles at 0.75 of its
		// size.
		iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", Vector3.one * animTime, "time", animTime, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
	}
	
	public void Hide ()
	{
		StartCoroutine(DoHide());
	}
	
	IEnumerator DoHide ()
	{
		iTween.ScaleTo(CurrentPopup.gameObject, iTween.Hash("scale", Vector3.one * 0.05f, "time", animTime, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		
		// Waits as long as the shrink tween runs, so the popup is hidden only once it has shrunk.
		yield return new WaitForSeconds(animTime);
		
		CurrentPopup.gameObject.SetActive(false);
		dimmedBG.enabled = false;
	}

	public void PlayNow()
	{
        Hide();
	}
}
