/*
 * Turns a touch on this object into a message: each frame it takes touches that just began,
 * ignores them while the injected screen model reports a modal state, raycasts from gameCamera
 * against this object's collider, and on a hit sends messageName with this GameObject to
 * targetObject. Update relies on the model set in Init.
 */
using UnityEngine;
using Raltero.Services.ScreenManagerService;
using Zenject;

public class DwPokerCardButton : MonoBehaviour
{
    public string messageName = "";
    public Camera gameCamera;

    private bool buttonDown = false;
    public GameObject targetObject;

    private IScreenModel _screenModel;
    [Inject]
    public void Init(IScreenModel screenModel)
    {
        _screenModel = screenModel;
    }

    // Use this for initialization
    void Start()
    {

        // Adds a box collider when none exists so the raycast has something to hit, with a z
        // extent of 0.2.
        if (GetComponent<Collider>() == null)
        {
            BoxCollider bCollider = gameObject.AddComponent<BoxCollider>();
            Vector3 ex = bCollider.extents;
            ex.z = 0.2f;
            bCollider.extents = ex;
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (!_screenModel.ModalState)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    Ray ray = gameCamera.ScreenPointToRay(Input.GetTouch(i).position);
                    RaycastHit hit;

                    if (GetComponent<Collider>() != null && GetComponent<Collider>().Raycast(ray, out hit, 100000000))
                    {

                        targetObject.SendMessage(this.messageName, this.gameObject);
                    }
                }
            }
        }
    }
}
