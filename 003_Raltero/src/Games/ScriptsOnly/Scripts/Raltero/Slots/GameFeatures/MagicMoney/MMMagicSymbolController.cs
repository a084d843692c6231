/*
 * Drives one coin symbol, either a reel tile or a pooled overlay. It holds the coin's prize, cell
 * and jackpot tint, shows the prize text, and plays animations through animator triggers. During
 * collection the view calls SetAndTrigger, which spawns a particle and, after a short wait, tweens
 * it along a curve to the target. When the tween finishes, the coin reports its sequence number
 * through AnimationComplete.
 */
using System;
using System.Collections;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using Raltero.Slots;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Tk2d;
using UnityEngine;
using Zenject;
using Quaternion = UnityEngine.Quaternion;
using Vector3 = UnityEngine.Vector3;


namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMMagicSymbolController : MonoBehaviour
    {
        string TriggerDim = "TriggerDim";
        string TriggerAttention = "TriggerAttention";
        string TriggerStop = "TriggerStop";
        public float animationDelay = 1f;
        public TMPro.TextMeshProUGUI prizeText;
        [SerializeField] private CoinFormat coinFormat = CoinFormat.B_M_K_C;
        public GameObject particalObject;
        int queueNo = -1;
        public SpriteRenderer glowStripImage;
        public GameObject backGroundBar;
        private TileView _tileView = null;
        public Color defaultColor;
        public Color miniColor;
        public Color minorColor;
        public Color majorColor;
        public Color grandColor;
        DiContainer _container;

        GameObject particle;

        public Vector3 _targetPos;

        public long _prizeValue;
        public int _x;
        public int _y;


        /// <summary>
        /// Needs a handler before SetAndTrigger runs, because the tween's completion callback
        /// invokes it directly.
        /// </summary>
        public Action<int> AnimationComplete = null;
        [Inject]
        public void Init(DiContainer container)
        {
            _container = container;
        }


        /// <summary>
        /// On a reel tile, hooks the tile's return-to-pool event, so a reused tile comes back with
        /// the default tint, the idle animation and empty text.
        /// </summary>
        void Start()
        {
            _tileView = gameObject.GetComponent<TileView>();
            if (_tileView)
            {
                _tileView.ReturnToPoolRequested += Func;
            }
        }

        void Func(IPoolabe<TileView> t)
        {
            SetColorToDefault();
            gameObject.GetComponent<Animator>().SetTrigger("TriggerIdle");
            prizeText.text = "";
        }

        /// <summary>
        /// Formats the value with the B_M_K_C coin format for display and keeps the raw value for
        /// collection totals.
        /// </summary>
        public void SetPrizeValue(long value)
        {
            _prizeValue = value;
            prizeText.text = FormattingTools.FormatCoins(value, CoinFormat.B_M_K_C);
        }

        public void SetXY(int x, int y)
        {
            _x = x;
            _y = y;
        }
        /// <summary>
        /// Shows the jackpot id instead of an amount and tints the glow strip; _prizeValue is left
        /// unchanged.
        /// </summary>
        public void SetJackpotValue(string value)
        {
            prizeText.text = value;
            ChangColor(value);
        }

        public void ClearPrizeValue()
        {
            prizeText.text = "";
            _prizeValue = 0;
        }

        /// <summary>
        /// true plays the dim animation; false stops the symbol and zeroes its prize, which is how
        /// the pool recollects it.
        /// </summary>
        public void DImSymbol(bool val)
        {

            if (val == true)
            {
                gameObject.GetComponent<Animator>().SetTrigger(TriggerDim);

            }
            else
            {
                gameObject.GetComponent<Animator>().SetTrigger("TriggerStop");
                _prizeValue = 0;

            }


        }

        /// <summary>
        /// Ids other than MINI, MINOR, MAJOR and GRAND leave the current tint unchanged.
        /// </summary>
        private void ChangColor(String JackPotId)
        {
            switch (JackPotId)
            {
                case "MINI":
                    {
                        glowStripImage.color = miniColor;
                        break;
                    }
                case "MINOR":
                    {
                        glowStripImage.color = minorColor;
                        break;
                    }
                case "MAJOR":
                    {
                        glowStripImage.color = majorColor;
                        break;
                    }
                case "GRAND":
                    {
                        glowStripImage.color = grandColor;
                        break;
                    }
            }
        }
        public void SetColorToDefault()
        {
            glowStripImage.color = defaultColor;
        }

        public void ResetSymbol()
        {
            SetColorToDefault();
        }


        public void PlayAttention()
        {
            gameObject.GetComponent<Animator>().SetTrigger(TriggerAttention);

        }

        public void ActivateNumberBar()
        {
            backGroundBar.SetActive(true);
        }

        public void SetTargetPostion(Vector3 targetPos)
        {
            _targetPos = targetPos;
        }

        /// <summary>
        /// Spawns a copy of the particle object at the symbol's position with z set to -0.5, then
        /// starts the delayed flight.
        /// </summary>
        public void SetAndTrigger(float time, int sequenceNo)
        {
            var symbolTransform = (gameObject.transform.position);
            symbolTransform.z = -.5f;

            var childTransform = particalObject;

            particle = null;
            particle = Instantiate(childTransform, symbolTransform, gameObject.transform.rotation);

            StartCoroutine(SetNoWinTrigger(sequenceNo));
        }
        /// <summary>
        /// The curve's inner points come from the start and the target: one at the horizontal
        /// midpoint on the start row, one at the vertical midpoint on the start column. Example:
        /// start (0,0) and target (4,2) give (2,0) and (0,1).
        /// </summary>
        IEnumerator SetNoWinTrigger(int sequenceNo)
        {
            yield return new WaitForSeconds(.25f);

                var pos1 = gameObject.transform.position;
                pos1.z = -.5f;
                var pos2 = _targetPos;
                var pos3 = new Vector3((pos2.x + pos1.x) / 2, pos1.y);
                var pos4 = new Vector3(pos1.x, (pos2.y + pos1.y) / 2);

                var path = new LTBezierPath(new Vector3[] { pos1, pos3, pos4, pos2 });

                // The tween reads the particle field after the 0.25 s wait, so it moves the
                // particle this controller spawned last. On arrival the callback fires before the
                // particle is destroyed.
                LeanTween.move(particle , path ,.5f)
                 .setOnComplete(() => {
                     AnimationComplete.Invoke(sequenceNo);
                     Destroy(particle);
                 });
        }
    }
}
