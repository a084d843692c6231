/*
 * Chooses a UI atlas variant once in Awake from the screen size and sets it as ReferenceAtlas's
 * replacement. The prefab is loaded by name from a Resources folder for tablet or phone, high or
 * low. In the editor nothing happens while disableInEditor is set.
 */
using UnityEngine;
using Zenject;
using Raltero.Services.ScreenManagerService;

public class ResolutionSwitcherBingo : MonoBehaviour {
	
	public bool disableInEditor = true;
	
	public UIAtlas ReferenceAtlas;
	
	public bool tabletResolution = true;
	public string TabletHighAtlasName = "";
	public string PhoneHighAtlasName = "";
	public string TabletLowAtlasName = "";
	public string PhoneLowAtlasName = "";
	
	public bool forceToHiRes = false;
	public bool forceToLowRes = false;
	
	private GameObject ReplacementAtlas;
	
	private enum MobileResolution {
		High,
		Standard,
		Low
	}

	private IScreenModel _screenModel;
	
	private string debugMessage;

	[Inject]
	public void Init(IScreenModel screenModel) {
		_screenModel = screenModel;
	}

	void Awake () {
		if (disableInEditor && Application.isEditor) {
			return;
		}

		MobileResolution resolution = MobileResolution.High;

		// Width 1920 or more is tablet High. Otherwise height 768 or more is tablet Standard, 640
		// or more is phone Standard, and anything smaller is phone Low.
		if (Screen.width >= 1920) {
			tabletResolution = true;
			resolution = MobileResolution.High;
		}
		else if (Screen.height >= 768) {
			tabletResolution = true;
			resolution = MobileResolution.Standard;
		}
		else if (Screen.height >= 640) {
			tabletResolution = false;
			resolution = MobileResolution.Standard;
		}
		else {
			tabletResolution = false;
			resolution = MobileResolution.Low;
		}


		// Tablet
		if (tabletResolution) {
			// Tablets get the high atlas only at High, so Standard tablets use the low one unless
			// forceToHiRes is set; forceToLowRes overrides forceToHiRes.
			if (!forceToLowRes && (resolution == MobileResolution.High || forceToHiRes)) { // hi-res
				ReplacementAtlas = Resources.Load("Atlases_Tablet_High/" + TabletHighAtlasName, typeof(GameObject)) as GameObject;
				debugMessage = "Atlases | Tablet | High: " + TabletHighAtlasName;
			} else {
				ReplacementAtlas = Resources.Load("Atlases_Tablet_Low/" + TabletLowAtlasName, typeof(GameObject)) as GameObject;
				debugMessage = "Atlases | Tablet | Low: " + TabletLowAtlasName;
			}
		// Phone
		} else {
			// On phones Standard already counts as high, so a 1136x640 screen loads from
			// Atlases_Phone_High.
			if (!forceToLowRes && (resolution == MobileResolution.Standard || forceToHiRes)) { // hi-res
				ReplacementAtlas = Resources.Load("Atlases_Phone_High/" + PhoneHighAtlasName, typeof(GameObject)) as GameObject;
				debugMessage = "Atlases | Phone | High: " + PhoneHighAtlasName;
			} else {
				ReplacementAtlas = Resources.Load("Atlases_Phone_Low/" + PhoneLowAtlasName, typeof(GameObject)) as GameObject;
				debugMessage = "Atlases | Phone | Low: " + PhoneLowAtlasName;
			}
		}
		
		// If the load fails, the reference atlas keeps any replacement it already had.
		if (ReplacementAtlas != null) {
			ReferenceAtlas.replacement = ReplacementAtlas.GetComponent<UIAtlas>();
		}
		
		if (Debug.isDebugBuild)
			Debug.Log(debugMessage);
	}
}
