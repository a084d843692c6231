/*
 * Shows and hides payline graphics and their win-amount labels, keyed by payline id.
 * ShowAllPaylines builds the id lookup from the serialized or constructed list and turns every
 * line on. ShowWinline then turns on one known line at a time, optionally tinted with a hue
 * derived from its number, and tracks it as showing until HidePayline or HideAll turns it off. The
 * view hands itself to the presenter when it is injected.
 */
namespace Diamond
{
    using System.Collections;
    using System.Collections.Generic;
    using Raltero.Slots.Services.SpinService.Data;
    using Raltero.Slots.Utils;
    using TMPro;
    using UnityEngine;
    using Zenject;

    public interface IDiamondPaylinesHighlightView
    {
        float ShowWinline(WinLineVO winLineData, string text, bool showColors);

        void HidePayline(string paylineID);

        void HideAll();

        void ShowAllPaylinesDeferred();

        void ShowAllPaylines();
        void Construct(DiamondPaylinesHighlightView.PaylineInfoVO[] paylinesList);
    }

    public class DiamondPaylinesHighlightView : MonoBehaviour, IDiamondPaylinesHighlightView
    {
        /// <summary>
        /// Filled only by ShowAllPaylines. Until then, ShowWinline finds no line and only returns
        /// the hue.
        /// </summary>
        Dictionary<string, PaylineInfoVO> allPaylines = new Dictionary<string, PaylineInfoVO>();
        /// <summary>
        /// Lines shown through ShowWinline. A line already listed here is not shown or relabelled
        /// again.
        /// </summary>
        Dictionary<string, PaylineInfoVO> showingPaylines = new Dictionary<string, PaylineInfoVO>();

        private bool isFirstTimeTrigger = false;
        [SerializeField] public PaylineInfoVO[] paylinesList;

        public void Construct(PaylineInfoVO[] paylineInfosVo)
        {
            paylinesList = paylineInfosVo;
        }

        [Inject]
        public void InjectItself(IDiamondPaylinesHighlightPresenter paylinesHighlightPresenter)
        {
            // This is how the presenter gets its view, so presenter calls depend on this injection
            // having run.
            paylinesHighlightPresenter.SetHighlightView(this);
        }

        public float ShowWinline(WinLineVO winLineData,
            CoinFormat coinFormat,
            bool showColors)
        {
            return ShowWinline(winLineData, FormattingTools.FormatCoins(winLineData.WinValue, coinFormat), showColors);
        }
        public float ShowWinline(WinLineVO winLineData, string text, bool showColors)
        {
            float hue = 0;
            if (showColors)
            {
                hue = CalculateColorHue(winLineData);
            }
            // Unknown ids and lines that are already showing are skipped, but the hue is still
            // computed and returned.
            if (!showingPaylines.ContainsKey(winLineData.PaylineID) && allPaylines.ContainsKey(winLineData.PaylineID))
            {
                var paylineData = allPaylines[winLineData.PaylineID];
                paylineData.winline.SetActive(true);

                if (showColors)
                {
                    // Renderer.material gives this renderer its own material instance, so the tint
                    // affects only this line.
                    paylineData.winline.GetComponent<Renderer>()
                        .material.SetColor(Shader.PropertyToID("_TintColor"), Color.HSVToRGB(hue, 1, 1));
                }

                if (paylineData.winAmount != null)
                {
                    paylineData.winAmount.text = text;
                    paylineData.winAmount.gameObject.SetActive(true);
                }

                showingPaylines.Add(winLineData.PaylineID, paylineData);
            }

            return hue;
        }

        public void ShowWinlines(IList<WinLineVO> winLines, CoinFormat coinFormat, bool showColors)
        {
            for (int i = 0; i < winLines.Count; i++)
            {
                WinLineVO item = winLines[i];
                ShowWinline(item, coinFormat, showColors);
            }
        }

        public void ShowPayline(string paylineID)
        {
            allPaylines[paylineID].winline.SetActive(true);
        }

        public void HidePayline(string paylineID)
        {
            PaylineInfoVO paylineData = null;
            if (showingPaylines.TryGetValue(paylineID, out paylineData))
            {
                paylineData.winline.SetActive(false);
                if (paylineData.winAmount != null)
                {
                    paylineData.winAmount.gameObject.SetActive(false);
                }

                showingPaylines.Remove(paylineID);
            }

        }

        public void ShowAllPaylines()
        {
            for (int i = 0; i < paylinesList.Length; i++)
            {
                var item = paylinesList[i];
                // Dictionary.Add throws on an id that is already present, so the list needs
                // distinct ids and the method is meant to run once per view.
                allPaylines.Add(item.id, item);
            }

            foreach (var paylineData in allPaylines.Values)
            {
                // Lines turned on here are not added to showingPaylines.
                ShowPayline(paylineData.id);
            }
        }

        public void HideAll()
        {
            if (isFirstTimeTrigger)
            {
                return;
            }
            foreach (var paylineData in allPaylines.Values)
            {
                paylineData.winline.SetActive(false);
                if (paylineData.winAmount != null)
                {
                    paylineData.winAmount.gameObject.SetActive(false);
                }
            }
            showingPaylines.Clear();
        }

        public void ShowAllPaylinesDeferred()
        {
            // Waits one frame, because yield return null resumes on the next frame, before
            // building and showing the lines.
            StartCoroutine(DoDeferred(ShowAllPaylines));
        }

        IEnumerator DoDeferred(System.Action action)
        {
            yield return (null);
            action.Invoke();
        }

        private float CalculateColorHue(WinLineVO winLineData)
        {
            float hue;

            var paylineNo = winLineData.PaylineID;
            if (paylineNo.StartsWith("Line "))
            {
                paylineNo = paylineNo.Remove(0, "Line ".Length);
            }
            int num = int.Parse(paylineNo);

            if (num % 2 == 0)
            {
                hue = (float)(0.5f + (0.9f / allPaylines.Count) * num);
            }
            else
            {
                hue = (float)(0.5f / allPaylines.Count * (allPaylines.Count - num));
            }

            // Keeps only the fractional part and makes it positive, so the hue stays in [0, 1).
            // For example, -0.125 becomes 0.125.
            return Mathf.Abs(hue - (int)hue);
        }

        [System.Serializable]
        public class PaylineInfoVO
        {
            public string id;
            public GameObject winline;
            public TextMeshPro winAmount;
        }
    }
}
