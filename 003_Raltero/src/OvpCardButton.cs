/*
 * Turns a touch that begins on this object's collider into a SendMessage to targetObject, passing
 * this GameObject. Nothing is sent while the screen is modal or gameCamera is unset.
 */
using Raltero.Services.ScreenManagerService;
using UnityEngine;
using Zenject;

public class OvpCardButton: MonoBehaviour {
	
	public string messageName = "";
	
	public Camera gameCamera;
	private bool buttonDown = false;
	public GameObject targetObject;
	private IScreenModel _screenModel;

	[Inject]
	public void Init(IScreenModel screenModel) {
		_screenModel = screenModel;
	}

	void Start() {
		if(GetComponent<Collider>() == null) {
			// Adds a thin box collider when none exists, so the raycast in Update has something to
			// hit.
			BoxCollider box = gameObject.AddComponent<BoxCollider>();
			Vector3 temp = box.extents;
			temp.z = 0.2f;
			box.extents = temp;
		}
	}
	
	void Update()
	{
		for (int i = 0; i < Input.touchCount; ++i) {
			if (gameCamera != null && ! _screenModel.ModalState) {
				if (Input.GetTouch(i).phase == TouchPhase.Began) {
					
					//don't check clicks on UI buttons
					if(!LegacyGamesHelpers.EventSystemIsTouching(transform)) {
						return;
					}
					
	                Ray ray = gameCamera.ScreenPointToRay(Input.GetTouch(i).position);
	                RaycastHit hit;
	
	                // Raycasts only against this object's own collider, not the whole scene.
	                if (GetComponent<Collider>().Raycast(ray, out hit, 100000000.0f)) {
						if(targetObject != null) {
							targetObject.SendMessage(messageName,gameObject);
						}
					}	
				}
			}
		}
	}
}
