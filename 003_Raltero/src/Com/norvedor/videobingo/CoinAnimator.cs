/*
 * Drives short UI animations: a text counter that ticks from one coin amount to another while coin
 * copies fly between markers, items that fly or drop in a set count, and labels that float and
 * fade. Each static runner creates a bare GameObject, adds the nested CoinAnimBehavior to it and
 * starts one coroutine there, so the animation lives on that host. A counter coroutine starts a
 * spawning coroutine beside it when an object to spawn is given and waits out animDuration frame
 * by frame. It then stops the spawner, invokes the callback and destroys the host; the coin
 * counters destroy the host even when no spawner ran. Float effects put the behaviour on an
 * instantiated popup prefab instead, which destroys itself after fading out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Static entry points only: it keeps no state, and each call creates its own host or popup
    /// object.
    /// </summary>
    public class CoinAnimator
    {
        /// <summary>
        /// With no coin object and a null callback, nothing flies and nothing is called back; only
        /// the text counts over the default 0.5 seconds.
        /// </summary>
        public static void CoinCountRunner(ulong startCount, ulong endCount, Text text)
        {
            //Create a temp GameObject. This will destroy itself after the coroutine runs in the CoinAnimBehavior class. 
            GameObject tempObject = new GameObject();
            // Vector2.zero selects the position overload of StartCoinAnimation, and with
            // coinObject null that target is never used.
            tempObject.AddComponent<CoinAnimBehavior>().StartCoinAnimation(startCount, endCount, text, null, null, Vector2.zero, null);
        }

        /// <summary>
        /// Flies copies of coinObj from startFlyMarker towards flyToMarker while the text counts,
        /// and invokes callback after animDuration only when coinObj is non-null. A coin spawns
        /// every spawnInterval for the whole duration, so the defaults give roughly ten coins.
        /// </summary>
        public static void CoinCountRunnerWithFlyAnim(ulong startCount, ulong endCount, Text text, GameObject coinObj, Transform startFlyMarker, Transform flyToMarker, CoinAnimCallback callback, float animDuration = 0.5f, float spawnInterval = 0.05f)
        {
            GameObject tempObject = new GameObject();
            tempObject.AddComponent<CoinAnimBehavior>().StartCoinAnimation(startCount, endCount, text, coinObj, startFlyMarker, flyToMarker, callback, animDuration, spawnInterval);
        }

        /// <summary>
        /// Flies itemcount copies of Obj, each showing sprite; every flight is shortened so the
        /// last copy, spawned (itemcount - 1) * spawnInterval after the first, still lands at
        /// animDuration.
        /// </summary>
        public static void ObjectRunnerWithFlyAnim(GameObject Obj, Transform startFlyMarker, Transform flyToMarker, Sprite sprite, CoinAnimCallback callback, float animDuration = 1f, float spawnInterval = 0.05f, int itemcount = 1)
        {
            GameObject tempObject = new GameObject();
            tempObject.AddComponent<CoinAnimBehavior>().StartObjectAnimation(Obj, startFlyMarker, flyToMarker, sprite, callback, animDuration, spawnInterval, itemcount);
        }

        /// <summary>
        /// Spawns itemcount copies of Obj under startFlyMarker at the given local position and
        /// slides each 350 local units down over animDuration.
        /// </summary>
        public static void ObjectRunnerWithDropAnim(GameObject Obj, Transform startFlyMarker, Vector3 position, Sprite sprite, CoinAnimCallback callback, float animDuration = 1f, float spawnInterval = 0.05f, int itemcount = 1)
        {
            GameObject tempObject = new GameObject();
            tempObject.AddComponent<CoinAnimBehavior>().StartObjectDropAnimation(Obj, startFlyMarker, position, sprite, callback, animDuration, spawnInterval, itemcount);
        }

        /// <summary>
        /// Same as the marker overload, but every coin heads for one position fixed at call time.
        /// </summary>
        public static void CoinCountRunnerWithFlyAnim(ulong startCount, ulong endCount, Text text, GameObject coinObj, Transform startFlyMarker, Vector2 flyToPosition, CoinAnimCallback callback, float animDuration = 0.5f, float spawnInterval = 0.05f)
        {
            //Create a temp GameObject. This will destroy itself after the coroutine runs in the CoinAnimBehavior class. 
            GameObject tempObject = new GameObject();
            tempObject.AddComponent<CoinAnimBehavior>().StartCoinAnimation(startCount, endCount, text, coinObj, startFlyMarker, flyToPosition, callback, animDuration, spawnInterval);
        }

        /// <summary>
        /// Takes the float-text prefab from ReferenceCache, so that cache and its assetRefs must be
        /// set before this is called.
        /// </summary>
        public static GameObject ShowCoinFloatEffect(Transform parentObj, string text = "", CoinAnimCallback callback = null, float moveTime = 4)
        {
            return ShowCoinFloatEffect(ReferenceCache.instance.assetRefs.floatTextPrefab, parentObj, text, callback, moveTime);
        }

        /// <summary>
        /// Shows the coin half of the popup: the plain Text child is hidden if present, and the
        /// "Coin/Text" label is written only for a non-empty string, so an empty one keeps the
        /// prefab's own label. That child path must exist whenever text is given, or Find returns
        /// null and GetComponent throws.
        /// </summary>
        public static GameObject ShowCoinFloatEffect(GameObject prefabObj, Transform parentObj, string text = "", CoinAnimCallback callback = null, float moveTime = 4)
        {
            // Zero colour means no colour or scale override for the Text child.
            GameObject floatPopUpObj = InitFloatObject(prefabObj, parentObj, Vector3.zero, Vector3.one, Vector4.zero);
            //Just disabling the text
            Transform textObj = floatPopUpObj.transform.Find("Text");
            if(textObj != null)
            {
                textObj.gameObject.SetActive(false);
            }

            if (!string.IsNullOrEmpty(text))
            {
                floatPopUpObj.transform.Find("Coin/Text").GetComponent<Text>().text = text;
            }

            // The behaviour is added to the popup itself, so the fade coroutine destroys the popup
            // when it ends.
            floatPopUpObj.AddComponent<CoinAnimBehavior>().StartCoinFloatAnim(callback, moveTime);


            return floatPopUpObj;
        }

        /// <summary>
        /// With the default one-second moveTime the fade-in and fade-out run back to back with no
        /// hold in between.
        /// </summary>
        public static GameObject ShowTextFloatEffect(Transform parentObj, string text, float moveTime = 1f, CoinAnimCallback callback = null)
        {
            return ShowTextFloatEffect(ReferenceCache.instance.assetRefs.floatTextPrefab, parentObj, text, moveTime, Vector3.zero, Vector3.one, Vector4.zero, callback);
        }

        /// <summary>
        /// Passes zero position, unit scale and zero colour, so the prefab's Text keeps its own
        /// colour and scale.
        /// </summary>
        public static GameObject ShowTextFloatEffect(GameObject prefabObj, Transform parentObj, string text, float moveTime, CoinAnimCallback callBackFunction = null)
        {
            return ShowTextFloatEffect(prefabObj, parentObj, text, moveTime, Vector3.zero, Vector3.one, Vector4.zero, callBackFunction);
        }

        /// <summary>
        /// Text half of the popup: the Coin child is hidden if present, and the "Text" child, which
        /// must exist, receives the string.
        /// </summary>
        public static GameObject ShowTextFloatEffect(GameObject prefabObj, Transform parentObj, string text, float moveTime, 
            Vector3 position, Vector3 scale, Vector4 color, CoinAnimCallback callback = null)
        {
            GameObject floatPopUpObj = InitFloatObject(prefabObj, parentObj, position, scale, color);
            
            //just disabling the Coin
            Transform coinObj = floatPopUpObj.transform.Find("Coin");
            if (coinObj != null)
            {
                coinObj.gameObject.SetActive(false);
            }

            floatPopUpObj.transform.Find("Text").GetComponent<Text>().text = text;

            floatPopUpObj.AddComponent<CoinAnimBehavior>().StartCoinFloatAnim(callback, moveTime);

            return floatPopUpObj;
        }

        /// <summary>
        /// Instantiates the popup under parentObj. SetParent keeps the world position, so
        /// localScale and localPosition are reset afterwards to put the popup at position relative
        /// to the parent at unit scale.
        /// </summary>
        static GameObject InitFloatObject(GameObject prefabObj, Transform parentObj, Vector3 position, Vector3 scale, Vector4 color)
        {
            GameObject floatPopUpObj = GameObject.Instantiate(prefabObj);
            floatPopUpObj.transform.SetParent(parentObj);
            floatPopUpObj.transform.localScale = Vector3.one;
            floatPopUpObj.transform.localPosition = position;
            // Vector4.zero is the "no override" marker, so scale is applied only together with a
            // colour, and fully transparent black cannot be requested. Example: color (1, 0, 0, 1)
            // with scale (2, 2, 1) turns the label red and doubles its width and height, since x,
            // y, z, w become r, g, b, a.
            if (color != Vector4.zero)
            {
                GameObject textObj = floatPopUpObj.transform.Find("Text").gameObject;
                textObj.transform.localScale = scale;
                textObj.GetComponent<Text>().color = (Color)color;
            }
            // The prefab must carry a Canvas; overriding sorting lets the popup order itself on
            // the UI sorting layer instead of inheriting its parent canvas's order.
            floatPopUpObj.GetComponent<Canvas>().overrideSorting = true;
            floatPopUpObj.GetComponent<Canvas>().sortingLayerName = "UI";

            return floatPopUpObj;
        }

        /// <summary>
        /// Sits on a host object and owns the coroutines of one animation; spawned copies are
        /// parented elsewhere, so destroying the host does not remove them.
        /// </summary>
        internal class CoinAnimBehavior : MonoBehaviour
        {
            const string FLY_COROUTINE_NAME = "com.norvedor.videobingo.flycoroutine";

            private void OnDestroy()
            {
                // Stops the counter and any spawner still running, so no further copies appear
                // once the host is gone.
                StopAllCoroutines();
            }

            /// <summary>
            /// Starts the coin counter coroutine.
            /// </summary>
            /// <param name="startCount">Starting number.</param>
            /// <param name="endCount">Number to stop with.</param>
            public void StartCoinAnimation(ulong startCount, ulong endCount, Text myText, GameObject coinObject, Transform startFlyMarker, Transform flyToMarker, CoinAnimCallback callback, float animDuration = 0.5f, float spawnInterval = 0.05f)
            {
                StartCoroutine(RunCoinCounter(startCount, endCount, myText, coinObject, startFlyMarker, flyToMarker, callback, animDuration, spawnInterval));
            }

            public void StartObjectDropAnimation(GameObject prefabObj, Transform parentObj, Vector3 position, Sprite sprite, CoinAnimCallback callback = null, float animDuration = 4f, float spawnInterval = 0.1f, int count = 1)
            {
                StartCoroutine(RunDropObjectCounter(prefabObj, parentObj, position, sprite, callback, animDuration, spawnInterval, count));
            }

            public void StartObjectAnimation(GameObject itemObject, Transform startFlyMarker, Transform flyToMarker, Sprite sprite, CoinAnimCallback callback, float animDuration = 0.5f, float spawnInterval = 0.05f, int itemcount = 1)
            {
                StartCoroutine(RunObjectCounter(itemObject, startFlyMarker, flyToMarker, sprite, callback, animDuration, spawnInterval, itemcount));
            }

            /// <summary>
            /// Starts the coin counter coroutine, flying coins to a position.
            /// </summary>
            /// <param name="startCount">Starting number.</param>
            /// <param name="endCount">Number to stop with.</param>
            public void StartCoinAnimation(ulong startCount, ulong endCount, Text myText, GameObject coinObject, Transform startFlyMarker, Vector2 flyToPosition, CoinAnimCallback callback, float animDuration = 0.5f, float spawnInterval = 0.05f)
            {
                StartCoroutine(RunCoinCounter(startCount, endCount, myText, coinObject, startFlyMarker, flyToPosition, callback, animDuration, spawnInterval));
            }

            /// <summary>
            /// Formats with group separators and no decimals in the current culture; under en-US,
            /// 1234567 becomes "1,234,567".
            /// </summary>
            string FormatNumber(ulong numberValue)
            {
                return string.Format("{0:n0}", numberValue);
            }

            /// <summary>
            /// Counts myText from startCount to endCount in step with elapsed time while FlyCoins
            /// spawns coins, then settles the text on endCount exactly.
            /// </summary>
            IEnumerator RunCoinCounter(ulong startCount, ulong endCount, Text myText, GameObject coinObject, Transform startFlyMarker, Transform flyToMarker, CoinAnimCallback callback, float animDuration = 0.5f, float spawnInterval = 0.05f)
            {
                Coroutine flyCoroutine = null;
                //Start our fly animation
                if (coinObject != null)
                {
                    // StartCoroutine runs FlyCoins up to its first yield at once, so one coin
                    // appears this frame even when animDuration is zero.
                    flyCoroutine = StartCoroutine(FlyCoins(coinObject, startFlyMarker, flyToMarker, animDuration, spawnInterval));
                }

                //Run the counter for the animation time
                float timer = 0f;
                // The first frame shows startCount because the timer only advances after the
                // yield.
                while (timer < animDuration)
                {
                    // step rises from 0 towards 1 but never reaches it. The span is worked out in
                    // double with one added, so the truncated value still reaches endCount near
                    // the end, and a countdown (endCount below startCount) gives a negative span
                    // with no ulong wraparound. Example: 100 to 200 over 0.5 s at timer 0.25 gives
                    // step 0.5, and 100 + 101 * 0.5 = 150.5, shown as 150.
                    float step = timer / animDuration;

                    //Lerp the float value
                    ulong value = (ulong)(startCount + ((double)endCount + 1 - startCount) * step);

                    //set the string
                    if (myText)
                    {
                        myText.text = FormatNumber(value);
                    }

                    yield return null;

                    //Increase the timer
                    timer += Time.deltaTime;
                }

                // Forces the exact end value, because the last frame's truncated value can fall
                // short and the loop may not run at all.
                if (myText)
                {
                    myText.text = FormatNumber(endCount);
                }

                // The callback is tied to the spawner, so it is never invoked without a coin
                // object. Stopping the spawner leaves coins already in flight to finish and remove
                // themselves on their own timers.
                if (flyCoroutine != null)
                {
                    StopCoroutine(flyCoroutine);
                    if (callback != null)
                    {
                        callback.Invoke();
                    }
                }
                // Destroys the temporary host created by the runner, which also ends this
                // coroutine.
                Destroy(this.gameObject);
            }

            /// <summary>
            /// Waits animDuration frame by frame while FlyObject spawns; if a spawner was started,
            /// it is then stopped, the callback fires and the host is destroyed.
            /// </summary>
            IEnumerator RunObjectCounter(GameObject itemObject, Transform startFlyMarker, Transform flyToMarker, Sprite sprite, CoinAnimCallback callback, float animDuration = 0.5f, float spawnInterval = 0.05f, int itemcount = 1)
            {
                Coroutine flyCoroutine = null;
                //Start our fly animation
                if(itemObject != null)
                {
                    flyCoroutine = StartCoroutine(FlyObject(itemObject, startFlyMarker, flyToMarker, sprite, animDuration, spawnInterval, itemcount));
                }

                //Run the counter for the animation time
                for (float timer = 0f; timer < animDuration; timer += Time.deltaTime)
                {
                    yield return null;
                }

                if (flyCoroutine != null)
                {
                    StopCoroutine(flyCoroutine);
                    if (callback != null)
                    {
                        callback.Invoke();
                    }
                    Destroy(this.gameObject);
                }
            }

            /// <summary>
            /// Same timing as RunObjectCounter but for DropObject; any spawning still pending at
            /// animDuration is cut off there.
            /// </summary>
            IEnumerator RunDropObjectCounter(GameObject itemObject, Transform startFlyMarker, Vector3 position, Sprite sprite, CoinAnimCallback callback, float animDuration = 0.5f, float spawnInterval = 0.05f, int itemcount = 1)
            {
                Coroutine flyCoroutine = null;
                //Start our fly animation
                if (itemObject != null)
                {
                    flyCoroutine = StartCoroutine(DropObject(itemObject, startFlyMarker, position, sprite, animDuration, spawnInterval, itemcount));
                }

                //Run the counter for the animation time
                for (float timer = 0f; timer < animDuration; timer += Time.deltaTime)
                {
                    yield return null;
                }

                if (flyCoroutine != null)
                {
                    StopCoroutine(flyCoroutine);
                    if (callback != null)
                    {
                        callback.Invoke();
                    }
                    if (this.gameObject != null)
                    {
                        Destroy(this.gameObject);
                    }
                }
            }

            /// <summary>
            /// Position overload of the counter, with the same timing and text handling; only the
            /// coins head for a fixed point.
            /// </summary>
            IEnumerator RunCoinCounter(ulong startCount, ulong endCount, Text myText, GameObject coinObject, Transform startFlyMarker, Vector2 flyToPosition, CoinAnimCallback callback, float animDuration = 0.5f, float spawnInterval = 0.05f)
            {
                Coroutine flyCoroutine = null;
                //Start our fly animation
                if (coinObject != null)
                {
                    flyCoroutine = StartCoroutine(FlyCoins(coinObject, startFlyMarker, flyToPosition, animDuration, spawnInterval));
                }

                //Run the counter for the animation time
                float timer = 0f;
                while (timer < animDuration)
                {
                    float step = timer / animDuration;

                    //Lerp the float value
                    ulong value = (ulong)(startCount + ((double)endCount + 1 - startCount) * step);

                    //set the string
                    if (myText)
                    {
                        myText.text = FormatNumber(value);
                    }

                    yield return null;

                    //Increase the timer
                    timer += Time.deltaTime;
                }

                if (myText)
                {
                    myText.text = FormatNumber(endCount);
                }

                if (flyCoroutine != null)
                {
                    StopCoroutine(flyCoroutine);
                    if (callback != null)
                    {
                        callback.Invoke();
                    }
                }
                Destroy(this.gameObject);
            }

            /// <summary>
            /// Has no end of its own and spawns one coin per spawnInterval until the counter stops
            /// it. Each coin tweens linearly to flyToMarker's position, read again at every spawn,
            /// and is destroyed once its tween time is up.
            /// </summary>
            IEnumerator FlyCoins(GameObject coinObj, Transform startMarker, Transform flyToMarker, float animDuration = 0.5f, float spawnInterval = 0.05f)
            {
                while (true)
                {
                    GameObject tempCoin = SpawnObjectAt(coinObj, startMarker);
                    LeanTween.move(tempCoin, flyToMarker.position, animDuration).setEase(LeanTweenType.linear);
                    Destroy(tempCoin, animDuration);
                    yield return new WaitForSeconds(spawnInterval);
                }
            }

            /// <summary>
            /// Spawns exactly itemcount copies spaced by spawnInterval, and each flight lasts
            /// animDuration - (itemcount - 1) * spawnInterval so all arrive by animDuration. With 1
            /// s, 0.05 s and 5 items, each flight takes 0.8 s, and the last, spawned at 0.2 s,
            /// lands at 1.0 s.
            /// </summary>
            IEnumerator FlyObject(GameObject coinObj, Transform startMarker, Transform flyToMarker, Sprite sprite, float animDuration = 0.5f, float spawnInterval = 0.1f, int itemcount = 1)
            {
                for (int i = 0; i < itemcount; i++)
                {
                    GameObject tempObject = SpawnObjectAt(coinObj, startMarker);
                    SetSpriteToObject(tempObject, sprite);
                    // Spawned copies must carry a Canvas; override sorting gives each copy its own
                    // draw order instead of its marker's.
                    tempObject.GetComponent<Canvas>().overrideSorting = true;
                    LeanTween.move(tempObject, flyToMarker.position, animDuration - (itemcount - 1) * spawnInterval).setEase(LeanTweenType.linear);
                    Destroy(tempObject, animDuration - (itemcount - 1) * spawnInterval);
                    yield return new WaitForSeconds(spawnInterval);
                }
            }

            /// <summary>
            /// Each copy is drawn on the UI layer at order 4 and slides 350 local units straight
            /// down over animDuration. These copies get no timed Destroy here and stay children of
            /// parent.
            /// </summary>
            IEnumerator DropObject(GameObject coinObj, Transform parent, Vector3 position, Sprite sprite, float animDuration = 0.5f, float spawnInterval = 0.1f, int itemcount = 1)
            {
                for (int i = 0; i < itemcount; i++)
                {
                    GameObject tempObject = SpawnObjectAt(coinObj, parent);
                    tempObject.transform.localPosition = position;
                    tempObject.GetComponent<Canvas>().overrideSorting = true;
                    tempObject.GetComponent<Canvas>().sortingLayerName = "UI";
                    tempObject.GetComponent<Canvas>().sortingOrder = 4;

                    if (sprite != null)
                    {
                        // Only the first Image found in the copy or its children receives the
                        // sprite.
                        tempObject.GetComponentInChildren<Image>().sprite = sprite;
                    }

                    LeanTween.moveLocal(tempObject, new Vector3(tempObject.transform.localPosition.x, tempObject.transform.localPosition.y - 350, tempObject.transform.localPosition.z), animDuration).setEase(LeanTweenType.linear);

                    yield return new WaitForSeconds(spawnInterval);
                }
            }

            /// <summary>
            /// Puts sprite on the first Image in obj or its children, sizes it to the sprite's own
            /// size, then shrinks it to 40%: a 100 x 80 sprite ends at 40 x 32. Does nothing when
            /// no Image exists.
            /// </summary>
            void SetSpriteToObject(GameObject obj, Sprite sprite)
            {
                if (obj.GetComponentInChildren<Image>() != null)
                {
                    var sideObject = obj.GetComponentInChildren<Image>();
                    var sideObjectRect = sideObject.GetComponent<RectTransform>();
                    sideObject.sprite = sprite;
                    sideObject.SetNativeSize();
                    sideObjectRect.sizeDelta = new Vector2(sideObjectRect.sizeDelta.x / 2.5f, sideObjectRect.sizeDelta.y / 2.5f);
                }
            }

            /// <summary>
            /// Same endless spawner as the marker overload, aimed at a fixed position.
            /// </summary>
            IEnumerator FlyCoins(GameObject coinObj, Transform startMarker, Vector2 flyToPosition, float animDuration = 0.5f, float spawnInterval = 0.05f)
            {
                while (true)
                {
                    GameObject tempCoin = SpawnObjectAt(coinObj, startMarker);
                    LeanTween.move(tempCoin, flyToPosition, animDuration).setEase(LeanTweenType.linear);
                    Destroy(tempCoin, animDuration);
                    yield return new WaitForSeconds(spawnInterval);
                }
            }

            // Spawns the object at the start Marker position so everything has the right z position
            GameObject SpawnObjectAt(GameObject gameObject, Transform startMarker)
            {
                // Parenting with worldPositionStays false keeps the zero local position and
                // identity local rotation set here, so the copy lands exactly on startMarker and
                // takes on its rotation and scale.
                var tempCoin = Instantiate(gameObject, Vector3.zero, Quaternion.identity) ;
                tempCoin.transform.SetParent(startMarker,false);
                return tempCoin;
            }

            /// <summary>
            /// Moves the object one world unit up over moveTime while HandleFade fades it in,
            /// holds, fades it out and destroys it, so both end at about moveTime.
            /// </summary>
            public void StartCoinFloatAnim(CoinAnimCallback callback = null, float moveTime = 4f)
            {
                LeanTween.move(gameObject, transform.position + Vector3.up, moveTime).setEase(LeanTweenType.linear);
                StartCoroutine(HandleFade(moveTime, callback));
            }

            IEnumerator HandleFade(float moveTime, CoinAnimCallback callback = null)
            {
                var handleRect = gameObject.GetComponent<RectTransform>();

                // Alpha drops to 0 at once, then rises to 1 over 0.5 s after that zero-length
                // tween completes.
                LeanTween.alpha(handleRect, 0, 0f).setOnComplete(() =>
                {
                    LeanTween.alpha(handleRect, 1, 0.5f);
                });
                
                // Timeline for moveTime 4: fade in until 0.5 s, hold until 3.5 s, fade out until
                // 4.0 s, then callback and destroy. The hold is moveTime - 1 because the two
                // half-second fades take up the rest.
                yield return new WaitForSeconds(0.5f);

                yield return new WaitForSeconds(moveTime - 1);

                LeanTween.alpha(handleRect, 0, 0.5f);

                yield return new WaitForSeconds(0.5f);

                // The callback runs before the object is destroyed.
                if (callback != null)
                {
                    callback?.Invoke();
                }

                Destroy(this.gameObject);
            }

            /// <summary>
            /// Slides down by 40% of the screen height in local units (432 on a 1080-pixel-high
            /// screen), with the same fade and self-destruction as the float.
            /// </summary>
            public void StartObjectDropAnim(CoinAnimCallback callback = null, float moveTime = 4f)
            {
                LeanTween.moveLocal(gameObject, new Vector3(transform.localPosition.x, transform.localPosition.y - Screen.height * 0.4f, transform.localPosition.z), moveTime).setEase(LeanTweenType.linear);
                StartCoroutine(HandleFade(moveTime, callback));
            }
        }
    }
}
