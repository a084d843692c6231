/*
 * Listens on the bingo event manager for six event names and turns them into on-screen splash
 * messages. Each display coroutine instantiates a prefab through the injected instantiator,
 * parents and scales it, and plays audio. It then waits for the prefab's animation length, or a
 * fixed time, and destroys the splash. Every live splash is tracked in spawnedMessages so that a
 * results event can destroy whatever is still showing. The end-game sequence shows each card's
 * bingos and then the total, and finally raises BingoGameResultsEvent, which this class handles
 * itself to reset its per-game flags.
 */
using System.Collections;
using UnityEngine;
using Zenject;

public class BingoMessageDisplay : MonoBehaviour, IBingoEventListener {
  public bool hasEndGameAnimation;
  public GameObject endGameAnimSkipButton;

  public bool dynamicMessages;
  public GameObject dynamicSplash;
  public GameObject dynamicSplashWithTokenWinnings;
  public GameObject bingoSplash;
  public GameObject bingoSplash2;
  public GameObject bingoSplash3;
  public GameObject bingoSplash4;
  public GameObject bingoSplashBonus;

  public GameObject totalBingosSplash;
  public GameObject totalBingosAlternateSplash;
  public float totalBingosSplashDelay;

  public GameObject bonusBallRoundSplash;
  public float bonusBallRoundSplashDelay;

  /// <summary>
  /// On the phone toolbar, the scale is averaged with one: a splashScale of (0.6, 0.6, 0.6) becomes
  /// (1.6, 1.6, 1.6) × 0.5 = (0.8, 0.8, 0.8).
  /// </summary>
  public Vector3 splashScale = Vector3.one;

  public GameObject bingoSplashLarge1;
  public GameObject burstParticlesPrefab;
  public bool largeAnimations;

  /// <summary>
  /// Splashes are added when spawned and removed when their coroutine finishes; ClearAllAnimations
  /// destroys any still listed.
  /// </summary>
  private System.Collections.Generic.List<GameObject> spawnedMessages = new System.Collections.Generic.List<GameObject>();

  public string[] extraSplashNames;
  public GameObject[] extraSplashes;
  /// <summary>
  /// Built in Awake from extraSplashNames and extraSplashes and read by DisplaySplash, whose
  /// Dictionary indexer throws KeyNotFoundException for a name that is not present.
  /// </summary>
  private System.Collections.Generic.Dictionary<string, GameObject> _splashes;

  /// <summary>
  /// Set by SkipButton to stop the per-card loop in BeginEndGameAnimation; cleared on
  /// BingoGameResultsEvent.
  /// </summary>
  private bool skipToFanfare;

  /// <summary>
  /// Lets only the first BingoBonusBallsStartingEvent of a game show the bonus splash; reset on
  /// BingoGameResultsEvent.
  /// </summary>
  private bool firstBonusRound = true;

  private IInstantiator _instantiator;

  /// <summary>
  /// Zenject supplies the instantiator, and every display coroutine relies on it, so injection must
  /// happen before any of those coroutines starts.
  /// </summary>
  [Inject]
  public void Init(IInstantiator instantiator) {
    _instantiator = instantiator;
  }

  /// <summary>
  /// Registers HandleEvent for the six names that CleanupListeners later detaches. This relies on
  /// the event manager's tables already existing.
  /// </summary>
  void Awake() {
    _splashes = ListExtensions.CreateDictionary(extraSplashNames, extraSplashes);

    SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGotBingoEvent");
    SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGotBonusBingoEvent");
    SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResultsEvent");
    SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameEndAnimationEvent");
    SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoSplashEvent");
    SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBonusBallsStartingEvent");
  }

  /// <summary>
  /// The fanfare pause is raised only when bonusBallRoundSplashDelay is positive, and it is
  /// released after that delay and again when the splash finishes.
  /// </summary>
  IEnumerator DisplayGenericMessage(GameObject splashObject) {
    if (bonusBallRoundSplashDelay > 0) {
      SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.FANFARE, true));
    }

    GameObject currentSplash = _instantiator.InstantiatePrefab(splashObject);
    currentSplash.transform.parent = transform;
    // Keeps the local x, moves the prefab's local z into y and puts z at 0.
    currentSplash.transform.localPosition = new Vector3(currentSplash.transform.localPosition.x,
      currentSplash.transform.localPosition.z, 0);
    if (BingoGameControl.Instance.IsPhoneToolbar) {
      currentSplash.transform.localScale = (splashScale + Vector3.one) * 0.5f;
    } else {
      currentSplash.transform.localScale = splashScale;
    }

    // add to list of spawned messages for faster deletion if we fail out
    spawnedMessages.Add(currentSplash);

    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("BingoSplash"));

    // wait for the delay after busting through
    yield return new WaitForSeconds(bonusBallRoundSplashDelay);
    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.FANFARE, false));

    if (currentSplash.GetComponent<Animation>() != null) {
      // A clip of 2 s gives a wait of 1.9 s; without an Animation component the wait is a flat 5
      // s.
      yield return new WaitForSeconds(currentSplash.GetComponent<Animation>().clip.length - 0.1f);
    } else {
      yield return new WaitForSeconds(5f);
    }

    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.FANFARE, false));

    // remove it and whatever it spawned from our spawned list
    spawnedMessages.Remove(currentSplash);

    // ClearAllAnimations may already have destroyed the splash, and Unity's null comparison is
    // true for destroyed objects, so Destroy is skipped in that case.
    if (currentSplash != null) {
      Destroy(currentSplash);
    }
  }

  /// <summary>
  /// Sums bingosReceived over every entry of cardScores and shows nothing if there is no prefab or
  /// the sum is zero.
  /// </summary>
  IEnumerator DisplayTotalBingosMessage() {
    if (totalBingosSplash == null) {
      yield break;
    }

    //Get total bingo count
    int bingoCount = 0;
    for (int i = 0; i < BingoScoreCalculator.Instance.cardScores.Length; i++) {
      bingoCount += BingoScoreCalculator.Instance.cardScores[i].bingosReceived;
    }

    if (bingoCount == 0) {
      yield break;
    }

    GameObject splash = null;
    // A count of 1 uses the alternate prefab when one is assigned; a count of 3, or 1 with no
    // alternate, uses totalBingosSplash.
    if (bingoCount == 1 && totalBingosAlternateSplash) {
      splash = totalBingosAlternateSplash;
    } else {
      splash = totalBingosSplash;
    }

    GameObject currentSplash = _instantiator.InstantiatePrefab(splash);
    currentSplash.transform.parent = transform;
    currentSplash.transform.localPosition = new Vector3(currentSplash.transform.localPosition.x,
      currentSplash.transform.localPosition.z, 0);

    // set the numbers on it
    currentSplash.GetComponentInChildren<UILabel>().text = bingoCount + "";
    if (BingoGameControl.Instance.IsPhoneToolbar) {
      currentSplash.transform.localScale = (splashScale + Vector3.one) * 0.5f;
    } else {
      currentSplash.transform.localScale = splashScale;
    }

    // add to list of spawned messages for faster deletion if we fail out
    spawnedMessages.Add(currentSplash);

    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("BingoSplashTotal"));
    if (currentSplash.GetComponent<Animation>() != null) {
      yield return new WaitForSeconds(currentSplash.GetComponent<Animation>().clip.length - 0.1f);
    } else {
      yield return new WaitForSeconds(5f);
    }

    // remove it and whatever it spawned from our spawned list
    spawnedMessages.Remove(currentSplash);

    if (currentSplash != null) {
      Destroy(currentSplash);
    }
  }

  IEnumerator DisplayBingoMessage(BingoCard card, int amount, long tokens = 0L) {
    GameObject splash = null;
    // In dynamic mode, only the token amount picks the prefab. Otherwise amounts 1 to 4 map to
    // bingoSplash through bingoSplash4, -1 maps to the bonus splash, and any other value, such as
    // 5, falls back to bingoSplash4.
    if (dynamicMessages) {
      if (tokens > 0L) {
        splash = dynamicSplashWithTokenWinnings;
      } else {
        splash = dynamicSplash;
      }
    } else {
      switch (amount) {
        case 1:
          if (bingoSplash) {
            splash = bingoSplash;
          }

          break;
        case 2:
          if (bingoSplash2) {
            splash = bingoSplash2;
          }

          break;
        case 3:
          if (bingoSplash3) {
            splash = bingoSplash3;
          }

          break;
        case 4:
          if (bingoSplash4) {
            splash = bingoSplash4;
          }

          break;
        case -1:
          if (bingoSplashBonus) {
            splash = bingoSplashBonus;
          }

          break;
        default:
          if (bingoSplash4) {
            splash = bingoSplash4;
          }

          break;
      }
    }

    // When no prefab is assigned for the case, only the sound plays.
    if (splash == null) {
      SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("BingoSplash"));
      yield break;
    }

    GameObject currentSplash = _instantiator.InstantiatePrefab(splash);
    currentSplash.transform.parent = transform;

    if (dynamicMessages) {
      // set the numbers on it
      UILabel[] labels = currentSplash.GetComponentsInChildren<UILabel>();
      // Assumes the prefab has at least one UILabel: an amount of 1 gives "1 BINGO!" and 3 gives
      // "3 BINGOS!".
      if (amount == 1) {
        labels[0].text = amount + " BINGO!";
      } else {
        labels[0].text = amount + " BINGOS!";
      }

      // sometimes you don't get tokens, so check length
      if (labels.Length > 1) {
        // The "n0" format adds group separators in the current culture, so 12500 becomes "+12,500"
        // under an English culture.
        string tokensAsString = string.Format("{0:n0}", tokens);
        labels[1].text = "+" + tokensAsString;
      }
    }

    if (BingoGameControl.Instance.IsPhoneToolbar) {
      currentSplash.transform.localScale = (splashScale + Vector3.one) * 0.5f;
    } else {
      currentSplash.transform.localScale = splashScale;
    }

    // add to list of spawned messages for faster deletion if we fail out
    spawnedMessages.Add(currentSplash);

    // The splash is moved under the card after scaling and snapped to the card's position, then
    // given local z -5.
    currentSplash.transform.parent = card.transform;
    currentSplash.transform.position = card.transform.position;
    currentSplash.transform.localPosition = new Vector3(currentSplash.transform.localPosition.x,
      currentSplash.transform.localPosition.y, -5);

    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("BingoSplash"));
    if (currentSplash.GetComponent<Animation>() != null) {
      yield return new WaitForSeconds(currentSplash.GetComponent<Animation>().clip.length - 0.1f);
    } else {
      yield return new WaitForSeconds(5f);
    }

    // remove it and whatever it spawned from our spawned list
    spawnedMessages.Remove(currentSplash);

    if (currentSplash != null) {
      Destroy(currentSplash);
    }
  }

  /// <summary>
  /// Amounts 2 and 3 use the regular bingoSplash2 and bingoSplash3 prefabs; every other amount uses
  /// bingoSplashLarge1. Two copies of the burst particles are placed at local y -1536 and z -6, the
  /// second turned 180° about the up axis.
  /// </summary>
  IEnumerator DisplayBingoMessageLarge(BingoCard card, int amount) {
    GameObject splash = null;
    switch (amount) {
      case 1:
        splash = bingoSplashLarge1;
        break;
      case 2:
        splash = bingoSplash2;
        break;
      case 3:
        splash = bingoSplash3;
        break;
      default:
        splash = bingoSplashLarge1;
        break;
    }

    GameObject currentSplash = _instantiator.InstantiatePrefab(splash);
    currentSplash.transform.parent = transform;
    currentSplash.transform.localScale = Vector3.one * 0.65f; //scale down for small tablets
    currentSplash.transform.localPosition = Vector3.zero - Vector3.forward * 5f;

    GameObject currentSplashBurst = _instantiator.InstantiatePrefab(burstParticlesPrefab);
    currentSplashBurst.transform.parent = transform;
    currentSplashBurst.transform.localScale = Vector3.one;
    currentSplashBurst.transform.localPosition =
      new Vector3(currentSplashBurst.transform.localPosition.x, -1536f, -6f);

    GameObject currentSplashBurst2 = _instantiator.InstantiatePrefab(burstParticlesPrefab);
    currentSplashBurst2.transform.parent = transform;
    currentSplashBurst2.transform.localScale = Vector3.one;
    currentSplashBurst2.transform.Rotate(Vector3.up, 180);
    currentSplashBurst2.transform.localPosition =
      new Vector3(currentSplashBurst2.transform.localPosition.x, -1536f, -6f);

    // add to list of spawned messages for faster deletion if we fail out
    spawnedMessages.Add(currentSplash);
    spawnedMessages.Add(currentSplashBurst);
    spawnedMessages.Add(currentSplashBurst2);

    if (currentSplash.GetComponent<Animation>() != null) {
      // For GameSpeed 1 the multiplier is 0.5 + 4/7 ≈ 1.07; for GameSpeed 4 it is 0.5 + 4/28 ≈
      // 0.64. The clip speed is multiplied by this value and the wait is divided by it, so a 2 s
      // clip at GameSpeed 1 waits 1.9 / 1.07 ≈ 1.77 s.
      float speedMultiplierPerGameSpeed = 0.5f + 4f / (7f * BingoGameControl.Instance.GameSpeed);
      currentSplash.GetComponent<Animation>()[currentSplash.GetComponent<Animation>().clip.name].speed *=
        speedMultiplierPerGameSpeed;
      yield return new WaitForSeconds((currentSplash.GetComponent<Animation>().clip.length - 0.1f) /
                                      speedMultiplierPerGameSpeed);
    } else {
      yield return new WaitForSeconds(4f);
    }

    // remove it and whatever it spawned from our spawned list
    spawnedMessages.Remove(currentSplash);
    spawnedMessages.Remove(currentSplashBurst);
    spawnedMessages.Remove(currentSplashBurst2);

    if (currentSplash != null) {
      Destroy(currentSplash);
    }

    if (currentSplashBurst != null) {
      Destroy(currentSplashBurst);
    }

    if (currentSplashBurst2 != null) {
      Destroy(currentSplashBurst2);
    }
  }

  IEnumerator DisplaySplash(string splash) {
    GameObject splashObject = _splashes[splash];
    GameObject currentSplash = _instantiator.InstantiatePrefab(splashObject);
    // The prefab's own scale is captured before reparenting, because Unity adjusts localScale to
    // keep the world scale when the parent changes.
    Vector3 startingScale = currentSplash.transform.localScale;
    currentSplash.transform.parent = transform;

    // since we are scaling down stuff for small res devices
    // we want to make sure baner splashes go back to original scale and NOT down-scaled if we're
    // on a tablet
    currentSplash.transform.localScale = startingScale;
    currentSplash.transform.localPosition = Vector3.zero - Vector3.forward * 60;

    // add to list of spawned messages for faster deletion if we fail out
    spawnedMessages.Add(currentSplash);

    if (currentSplash.GetComponent<Animation>() != null) {
      yield return new WaitForSeconds(currentSplash.GetComponent<Animation>().clip.length - 0.1f);
    } else {
      yield return new WaitForSeconds(5f);
    }

    // remove it and whatever it spawned from our spawned list
    spawnedMessages.Remove(currentSplash);

    if (currentSplash != null) {
      Destroy(currentSplash);
    }
  }

  /// <summary>
  /// Sets the flag and hides the button; the end-game loop also calls this once it finishes.
  /// </summary>
  void SkipButton() {
    skipToFanfare = true;
    if (endGameAnimSkipButton) {
      endGameAnimSkipButton.SetActive(false);
    }
  }

  /// <summary>
  /// Card i in cardList reads its score from cardScores[i + 1], so card 0 uses entry 1. Each card
  /// with bingos starts its own display coroutine and waits 3 s before the next card, so splashes
  /// can overlap. The results event at the end is dispatched synchronously and reaches this class's
  /// HandleEvent, which clears the remaining splashes.
  /// </summary>
  IEnumerator BeginEndGameAnimation() {
    bool showFinalFanfare = false;
    for (int i = 0; i < BingoCardManager.Instance.cardList.Length; i++) {
      if (skipToFanfare) {
        break;
      }

      if (BingoScoreCalculator.Instance.cardScores[i + 1].bingosReceived > 0) {
        showFinalFanfare = true;

        // now that we've had a 1st bingo, we can let them skip
        if (endGameAnimSkipButton) {
          endGameAnimSkipButton.SetActive(true);
        }

        StartCoroutine(DisplayBingoMessage(BingoCardManager.Instance.cardList[i],
          BingoScoreCalculator.Instance.cardScores[i + 1].bingosReceived,
          BingoScoreCalculator.Instance.GetBingoScoreCard(i + 1)));
        yield return new WaitForSeconds(3);
      }
    }

    SkipButton();

    if (showFinalFanfare) {
      StartCoroutine(DisplayTotalBingosMessage());
      yield return new WaitForSeconds(totalBingosSplashDelay);
    }

    SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameResultsEvent());
  }

  /// <summary>
  /// Destroys the objects but leaves them in the list. Each coroutine removes its own entry when
  /// its wait ends, and its null check then skips the destroyed object.
  /// </summary>
  void ClearAllAnimations() {
    for (int i = 0; i < spawnedMessages.Count; i++) {
      if (spawnedMessages[i] != null) {
        Destroy(spawnedMessages[i]);
      }
    }
  }

  void OnDestroy() {
  }

  /// <summary>
  /// Dispatches on the exact runtime type and always returns false, so the event manager keeps
  /// passing the event to later handlers.
  /// </summary>
  public bool HandleEvent(IBingoEvent evt) {
    if (evt.GetType() == typeof(BingoGotBingoEvent)) {
      BingoGotBingoEvent got_bingo = (BingoGotBingoEvent)evt;

      if (largeAnimations) {
        StartCoroutine(DisplayBingoMessageLarge(got_bingo.BingoCard, got_bingo.BingoStyle));
      } else {
        StartCoroutine(DisplayBingoMessage(got_bingo.BingoCard, got_bingo.BingoStyle));
      }
    } else if (evt.GetType() == typeof(BingoGotBonusBingoEvent)) {
      BingoGotBonusBingoEvent got_bingo = (BingoGotBonusBingoEvent)evt;
      // An amount of -1 selects bingoSplashBonus when dynamic messages are off.
      StartCoroutine(DisplayBingoMessage(got_bingo.BingoCard, -1));
    } else if (evt.GetType() == typeof(BingoGameResultsEvent)) {
      firstBonusRound = true;
      skipToFanfare = false;
      ClearAllAnimations();
    } else if (evt.GetType() == typeof(BingoSplashEvent)) {
      BingoSplashEvent splashEvent = (BingoSplashEvent)evt;
      StartCoroutine(DisplaySplash(splashEvent.Splash));
    } else if (evt.GetType() == typeof(BingoBonusBallsStartingEvent)) {
      // Only the first bonus-ball start with a splash assigned pauses play and passes the splash
      // delay to BingoNewBallEvent; later starts send a delay of 0.
      if (firstBonusRound && bonusBallRoundSplash != null) {
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.FANFARE, true));
        firstBonusRound = false;

        if (bonusBallRoundSplash) {
          StartCoroutine(DisplayGenericMessage(bonusBallRoundSplash));
        }

        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoNewBallEvent(bonusBallRoundSplashDelay));
      } else {
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoNewBallEvent(0));
      }
    } else if (evt.GetType() == typeof(BingoGameEndAnimationEvent)) {
      if (hasEndGameAnimation) {
        StartCoroutine(BeginEndGameAnimation());
      } else {
        // skip the end game animation
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameResultsEvent());
      }
    }

    return false;
  }

  public bool CleanupListeners() {
    // Skips detaching when the event manager no longer exists.
    if (SceneSingleton<BingoEventManager>.Exists) {
      SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGotBingoEvent");
      SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGotBonusBingoEvent");
      SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameEndAnimationEvent");
      SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResultsEvent");
      SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoSplashEvent");
      SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBonusBallsStartingEvent");
    }

    return true;
  }
}
