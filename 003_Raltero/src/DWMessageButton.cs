/*
 * A self-contained click button for a 2D Toolkit sprite. Update watches for a left-mouse press on
 * this collider when no modal is open and no press is already running, then starts
 * coHandleButtonPress. That coroutine scales the button, swaps sprites and plays clips as the
 * pointer drags off and back on, and on release over the button broadcasts "DWEvent" with a hand
 * name. Start must have run first, because it resolves viewCamera, caches sprite ids and adds a
 * collider and AudioSource when they are missing. The buttonDown flag is shared by Update, the
 * coroutine and OnEnable so that only one press runs at a time.
 */
using System.Collections;
using Raltero.Services.AudioManager;
using UnityEngine;
using Zenject;
using Raltero.Services.ScreenManagerService;
using Messenger = Raltero.Common.Messenger.Messenger;
using MessengerMode = Raltero.Common.Messenger.MessengerMode;
using Raltero;

[AddComponentMenu("2D Toolkit/GUI/RALTEROButton")]
public class DWMessageButton : MonoBehaviour
{

    /// <summary>
    /// Only the hand-result values have a case in the switch in coHandleButtonPress. The
    /// CARD_n_SELECTED values leave the broadcast name as the empty string it starts with.
    /// </summary>
    public enum DWEventType
    {
        ROYAL_FLUSH,
        STRAIGHT_FLUSH,
        FOUR_OF_A_KIND,
        FULL_HOUSE,
        FLUSH,
        STRAIGHT,
        THREE_OF_A_KIND,
        TWO_PAIR,
        FIVE_OF_A_KIND,
        NATURAL_ROYAL_FLUSH,
        WILD_ROYAL_FLUSH,
        JACKS_OR_BETTER,
        FOUR_WILD_CARDS,
        CARD_1_SELECTED,
        CARD_2_SELECTED,
        CARD_3_SELECTED,
        CARD_4_SELECTED,
        CARD_5_SELECTED
    }

    /// <summary>
    /// If this is left unset, Start searches the parent chain for a Camera, then tries
    /// tk2dCamera.inst.mainCamera, then Camera.main.
    /// </summary>
    public Camera viewCamera;

    public string buttonDownSprite = "button_down";

    public string buttonUpSprite = "button_up";

    /// <summary>
    /// By default this names the same sprite as buttonUpSprite.
    /// </summary>
    public string buttonPressedSprite = "button_up";

    public DWEvent uiEvent;
    public DWEventType eventType;

    private tk2dBaseSprite sprite;
    /// <summary>
    /// A value of -1 means there is no sprite to swap to. UpdateSpriteIds sets these from the names
    /// above.
    /// </summary>
    private int buttonDownSpriteId = -1;
    private int buttonUpSpriteId = -1;
    private int buttonPressedSpriteId = -1;

    /// <summary>
    /// This is a multiplier applied to the resting scale while the button is held. A value of
    /// exactly 1.0 skips every scale animation.
    /// </summary>
    public float targetScale = 1.0f;
    public float scaleTime = 0.05f;

    public AudioClip buttonDownSound;
    public AudioClip buttonUpSound;
    public AudioClip buttonPressedSound;

    /// <summary>
    /// This is how long, in real seconds, the pressed sprite stays after a successful release
    /// before the up sprite returns.
    /// </summary>
    public float pressedWaitTime = 0.1f;
    /// <summary>
    /// This is true while coHandleButtonPress runs, which stops Update from starting a second
    /// press.
    /// </summary>
    private bool buttonDown;
    private IScreenModel _screenModel;
    private UnityEngine.Audio.AudioMixerGroup sfxChannel;
   
    /// <summary>
    /// Zenject calls this. Update reads _screenModel and Start routes any added AudioSource to
    /// sfxChannel, so injection has to come first.
    /// </summary>
    [Inject]
    public void Init(IScreenModel screenModel, IAudioManagerService audioManagerService)
    {
        _screenModel = screenModel;
        sfxChannel = audioManagerService.GetAudioMixerGroup(AudioChannels.SFXAudioGroup);
     }
        

    private void OnEnable()
    {
        // Deactivating the object stops its coroutines, so a press cut off midway would leave this
        // flag true and the button dead.
        buttonDown = false;
    }

    // Use this for initialization
    private void Start()
    {
        if (viewCamera == null)
        {
            Transform t = transform;
            // The !! uses Unity's object-to-bool conversion, so a destroyed or missing parent ends
            // the walk toward the root.
            while (!!t && t.GetComponent<Camera>() == null)
            {
                t = t.parent;
            }
            if (!!t && t.GetComponent<Camera>() != null)
            {
                viewCamera = t.GetComponent<Camera>();
            }

            if (viewCamera == null && !!tk2dCamera.inst)
            {
                viewCamera = tk2dCamera.inst.mainCamera;
            }
            if (viewCamera == null)
            {
                viewCamera = Camera.main;
            }
        }

        sprite = GetComponent<tk2dBaseSprite>();
        if (!!sprite)
        {
            UpdateSpriteIds();
        }

        // Both Update and the hold loop raycast against this collider. The added box gets a
        // half-depth of 0.2 so a flat sprite still has thickness for the ray.
        if (GetComponent<Collider>() == null)
        {
            BoxCollider col = gameObject.AddComponent<BoxCollider>();
            Vector3 ext = col.extents;
            ext.z = 0.2f;
            col.extents = ext;
        }

        // An AudioSource is only added when at least one clip is set. With playOnAwake off it
        // stays silent until PlaySound.
        if (buttonDownSound != null || buttonPressedSound != null || buttonUpSound != null)
        {
            if (GetComponent<AudioSource>() == null)
            {
                AudioSource source = gameObject.AddComponent<AudioSource>();
                source.playOnAwake = false;
                source.outputAudioMixerGroup = sfxChannel; 

            }
        }
    }

    /// <summary>
    /// An empty name gives -1, which means no swap. This needs sprite to be set, and Start only
    /// calls it after finding one.
    /// </summary>
    public void UpdateSpriteIds()
    {
        buttonDownSpriteId = buttonDownSprite.Length > 0 ? sprite.GetSpriteIdByName(buttonDownSprite) : -1;
        buttonUpSpriteId = buttonUpSprite.Length > 0 ? sprite.GetSpriteIdByName(buttonUpSprite) : -1;
        buttonPressedSpriteId = buttonPressedSprite.Length > 0 ? sprite.GetSpriteIdByName(buttonPressedSprite) : -1;
    }

    void PlaySound(AudioClip source)
    {
        // Does nothing when either the AudioSource or the clip is missing.
        if (!!GetComponent<AudioSource>() && !!source)
        {
            GetComponent<AudioSource>().PlayOneShot(source);
        }
    }

    /// <summary>
    /// Uses real time, so Time.timeScale has no effect. For example, with scaleTime 0.05 going from
    /// 1 to 0.9, at t = 0.025 the scale is 0.95 times the default. The line after the loop snaps to
    /// exactly 0.9 because the loop exits before reaching the end value.
    /// </summary>
    IEnumerator coScale(Vector3 defaultScale, float startScale, float endScale)
    {
        float t0 = Time.realtimeSinceStartup;

        Vector3 scale = defaultScale;

        float t = 0.0f;
        while (t < scaleTime)
        {
            float dT = Mathf.Clamp01(t / scaleTime);
            float dScale = Mathf.Lerp(startScale, endScale, dT);
            scale = defaultScale * dScale;
            transform.localScale = scale;

            yield return 0;

            t = Time.realtimeSinceStartup - t0;
        }
        transform.localScale = defaultScale * endScale;
    }

    /// <summary>
    /// This is the real-time counterpart of WaitForSeconds, so it is not slowed or stopped by
    /// Time.timeScale.
    /// </summary>
    IEnumerator LocalWaitForSeconds(float seconds)
    {
        float t0 = Time.realtimeSinceStartup;

        float t = 0.0f;
        while (t < seconds)
        {
            yield return 0;

            t = Time.realtimeSinceStartup - t0;
        }
    }

    IEnumerator coHandleButtonPress()
    {

        buttonDown = true;
        bool buttonPressed = true;
        // The scale is captured once, so every coScale call scales from the resting size rather
        // than from an already-shrunk one.
        Vector3 defaultScale = transform.localScale;
        if (targetScale != 1.0f)
        {
            yield return StartCoroutine(coScale(defaultScale, 1.0f, targetScale));
        }

        PlaySound(buttonDownSound);
        if (buttonDownSpriteId != -1)
        {
            sprite.spriteId = buttonDownSpriteId;
        }

        // While the button is held, each frame re-tests the pointer. Moving off the collider
        // reverts the scale and sprite, and moving back on presses again. buttonPressed records
        // which of the two states is current.
        while (Input.GetMouseButton(0))
        {
            Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Unlike Update, this test checks only this collider and ignores anything in front of
            // it.
            bool didHit = GetComponent<Collider>().Raycast(ray, out hit, 100000000f);

            if (buttonPressed && !didHit)
            {
                if (targetScale != 1.0f)
                {
                    yield return StartCoroutine(coScale(defaultScale, targetScale, 1.0f));
                }
                PlaySound(buttonUpSound);
                if (buttonUpSpriteId != -1)
                {
                    sprite.spriteId = buttonUpSpriteId;
                }
                buttonPressed = false;
            }
            else if (!buttonPressed && didHit)
            {
                if (targetScale != 1.0f)
                {
                    yield return StartCoroutine(coScale(defaultScale, 1.0f, targetScale));
                }
                PlaySound(buttonDownSound);
                if (buttonDownSpriteId != -1)
                {
                    sprite.spriteId = buttonDownSpriteId;
                }
                buttonPressed = true;
            }

            yield return 0;
        }
        // The press counts only if the pointer was over the button when the mouse was released.
        if (buttonPressed)
        {
            if (targetScale != 1.0f)
            {
                yield return StartCoroutine(coScale(defaultScale, targetScale, 1.0f));
            }
            PlaySound(buttonPressedSound);
            if (buttonPressedSpriteId != -1)
            {
                sprite.spriteId = buttonPressedSpriteId;
            }
                       
            string name = "";
            switch (eventType)
            {
                case DWEventType.NATURAL_ROYAL_FLUSH:
                    name = "NATURAL_ROYAL_FLUSH";
                    break;
                case DWEventType.WILD_ROYAL_FLUSH:
                    name = "WILD_ROYAL_FLUSH";
                    break;
                case DWEventType.ROYAL_FLUSH:
                    name = "ROYAL_FLUSH";
                    break;
                case DWEventType.FIVE_OF_A_KIND:
                    name = "FIVE_OF_A_KIND";
                    break;
                case DWEventType.STRAIGHT_FLUSH:
                    name = "STRAIGHT_FLUSH";
                    break;
                case DWEventType.FOUR_OF_A_KIND:
                    name = "FOUR_OF_A_KIND";
                    break;
                case DWEventType.FULL_HOUSE:
                    name = "FULL_HOUSE";
                    break;
                case DWEventType.FLUSH:
                    name = "FLUSH";
                    break;
                case DWEventType.STRAIGHT:
                    name = "STRAIGHT";
                    break;
                case DWEventType.THREE_OF_A_KIND:
                    name = "THREE_OF_A_KIND";
                    break;
                case DWEventType.TWO_PAIR:
                    name = "TWO_PAIR";
                    break;
                case DWEventType.JACKS_OR_BETTER:
                    name = "JACKS_OR_BETTER";
                    break;
                case DWEventType.FOUR_WILD_CARDS:
                    name = "FOUR_WILD_CARDS";
                    break;

            }
            // Listeners registered for "DWEvent" receive the hand name chosen above.
            Raltero.Common.Messenger.Messenger<string>.Broadcast("DWEvent", name, MessengerMode.DONT_REQUIRE_LISTENER);

            // The wait runs only while the object is active, since Unity cannot start a coroutine
            // on an inactive object.
            if (gameObject.active)
            {
                yield return StartCoroutine(LocalWaitForSeconds(pressedWaitTime));
            }

            if (buttonUpSpriteId != -1)
            {
                sprite.spriteId = buttonUpSpriteId;
            }
        }
        // Reached on every path, so Update accepts the next press.
        buttonDown = false;
    }

    void Update()
    {
        // Clicks are ignored while a modal is shown or a press is still being handled.
        if (!_screenModel.ModalState && !buttonDown)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (GetComponent<Collider>().Raycast(ray, out hit, 100000000f))
                {
                    // Casts against all colliders up to just short of the hit. For example, with a
                    // hit at 10 it checks 0 to 9.99. Anything in front blocks the press, and the
                    // 0.01 margin keeps the button's own collider from counting.
                    if (!Physics.Raycast(ray, hit.distance - 0.01f))
                    {
                        StartCoroutine(coHandleButtonPress());
                    }
                }
            }
        }
    }
} // end of class DWMessageButton
