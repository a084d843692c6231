/*
 * Displays slot messages as either plain text or text with a row of symbol icons. On injection the
 * view registers itself with the message display presenter under its id. Show switches to normal
 * mode, and ShowWithIcons switches to icons mode. In icons mode the view maps the first win line's
 * payline to tile coordinates through the payline map executor. It then reads the stopped tiles at
 * those coordinates and creates one icon prefab per symbol in the icon containers. Mode switching
 * happens only when all icons-mode references are assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Messages;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Views;
using Raltero.Slots.Wof10x.Paylines;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Wof10x.MessageDisplay.Views
{
    public class Wof10xMessageDisplayView : MonoBehaviour, Raltero.Slots.MessageDisplay.Views.IMessageDisplayView
    {
        /// <summary>
        /// Default registration id, used when no id is set in the inspector.
        /// </summary>
        public static readonly string DEFAULT = "Default";

        [SerializeField]
        private string id = DEFAULT;

        [SerializeField]
        private TMP_Text textObject;

        [SerializeField]
        private GameObject normalModeContainer;

        [SerializeField]
        private GameObject iconsModeContainer;

        [SerializeField]
        private TMP_Text iconsModeTextObject;

        /// <summary>
        /// Slots filled by position: icon i goes into container i, so there must be at least as
        /// many containers as tiles on the payline.
        /// </summary>
        [SerializeField]
        private List<GameObject>  iconContainers;

        /// <summary>
        /// Looked up by Id for each non-blank symbol; a symbol with no matching entry makes First
        /// throw.
        /// </summary>
        [SerializeField]
        private List<MessageIconPrefab> _iconPrefabs;

        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private IMessageDisplayPresenter _messageDisplayPresenter;
        private IWinDataProvider _winDataProvider;
        private Wof2x4xIPaylineMapExecutor _paylineMapExecutor;

        /// <summary>
        /// Rebuilt on every ShowWithIcons call from the current first win line.
        /// </summary>
        private List<Vector2> _tileCoords;

        /// <summary>
        /// Registering under id lets the presenter route messages for that id to this view.
        /// </summary>
        [Inject]
        public void Init(IMessageDisplayPresenter messageDisplayPresenter, IVisibleStoppedTilesModel visibleStoppedTilesModel, IWinDataProvider winDataProvider, Wof2x4xIPaylineMapExecutor paylineMapExecutor)
        {
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _messageDisplayPresenter = messageDisplayPresenter;
            _messageDisplayPresenter.RegisterView(this, id);
            _winDataProvider = winDataProvider;
            _paylineMapExecutor = paylineMapExecutor;
        }

        // Interface famework implementation
        public void Show(string message)
        {
            ActivateNormalMode();
            // Turns a literal backslash-n sequence in the message into a real line break.
            textObject.text = message.Replace(@"\n", "\n");
        }

        public void Clear()
        {
            textObject.text = string.Empty;
            // Icon text and icons are cleared only when icons mode is fully set up; otherwise only
            // the normal text is reset.
            if (IsIconsModeSetup())
            {
                iconsModeTextObject.text = string.Empty;
                CleanupIconContainers();
            }
        }

        /// <summary>
        /// All three references must be assigned; if any is missing, both Activate methods do
        /// nothing and the view stays in whatever container state the scene set.
        /// </summary>
        private bool IsIconsModeSetup()
        {
            return normalModeContainer != null && iconsModeContainer != null && iconsModeTextObject != null;
        }

        public void ShowWithIcons(string message, List<string> iconsIds)
        {
            ActivateIconsMode();
            iconsModeTextObject.text = message.Replace(@"\n", "\n");

            int iconSlotIndex = 0;
            
            _tileCoords = new List<Vector2>();

            // Uses only the first win line, so at least one win line must exist when this is
            // called.
            _tileCoords.AddRange(GetPaylineCoordinates(_winDataProvider.GetWinLines()[0]));
            
            List<ITileView> tiles = _visibleStoppedTilesModel.GetTilesForCoords(_tileCoords.ToArray());

            List<string> listOfIcon = new List<string>();
            
            if (tiles != null)
            {
                List<string> blankTiles = new List<string>();
                // Each ITileView is cast to TileView by the foreach; an element of another type
                // throws.
                foreach (TileView tile in tiles)
                {
                    // Blank and bonus symbols are set aside; every other symbol is appended in
                    // tile order.
                    if (tile.SymbolId != "Blank" && tile.SymbolId != "BONUS" && tile.SymbolId != "BLANK")
                    {
                        listOfIcon.Add(tile.SymbolId);
                        iconSlotIndex++;
                    }
                    else
                    {
                        blankTiles.Add(tile.SymbolId);
                    }
                }

                // Set-aside symbols are inserted at the front, so empty slots lead. Example: tiles
                // CHERRY, Blank, BAR give Blank, CHERRY, BAR.
                if (blankTiles.Count > 0)
                {
                    foreach (string t in blankTiles)
                    {
                        listOfIcon.Insert(0, t);
                    }
                }
            }
            
            // Removes icons from a previous call before new ones are added.
            CleanupIconContainers();
            for (int i = 0; i < listOfIcon.Count; i++)
            {
                GameObject iconContainer = iconContainers[i];
                // Blank and BONUS entries get no icon, which leaves their container empty.
                if (listOfIcon[i] != "Blank" && listOfIcon[i] != "BONUS")
                {
                    GameObject icon = GameObject.Instantiate<GameObject>(_iconPrefabs.First(x => x.Id == listOfIcon[i]).Prefab);
                    // Reparenting keeps the world position, so local position and scale are reset
                    // to put the icon at the container's origin at unit scale.
                    icon.transform.parent = iconContainer.transform;
                    icon.transform.localPosition = new Vector3();
                    icon.transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so the old children still exist for the
        /// rest of this frame.
        /// </summary>
        private void CleanupIconContainers()
        {
            foreach (GameObject iconContainer in iconContainers)
            {
                foreach (Transform child in iconContainer.transform)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Builds one coordinate per reel as (reel index, row from the payline map). Example: 3
        /// reels and map [1, 0, 2] give (0,1), (1,0), (2,2). Reels past the map's length keep the
        /// default (0,0). A null map throws on Length.
        /// </summary>
        private List<Vector2> GetPaylineCoordinates(Raltero.Slots.Services.SpinService.Data.WinLineVO winLine)
        {
            int[] paylineMap = _paylineMapExecutor.GetPaylineCoords(winLine.PaylineID);
            Vector2[] payline = new Vector2[_visibleStoppedTilesModel.GetNumReels()];
            for (int i = 0; i < _visibleStoppedTilesModel.GetNumReels(); i++)
            {
                if (paylineMap.Length > i)
                {
                    payline[i] = new Vector2(i, paylineMap[i]);
                }
            }
            return payline.ToList();
        }

        private void ActivateNormalMode()
        {
            if (IsIconsModeSetup())
            {
                normalModeContainer.SetActive(true);
                iconsModeContainer.SetActive(false);
            }
        }

        private void ActivateIconsMode()
        {
            if (IsIconsModeSetup())
            {
                normalModeContainer.SetActive(false);
                iconsModeContainer.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Inspector-serialized pair that links a symbol id to the prefab shown for it in icons mode.
    /// </summary>
    [Serializable]
    public class MessageIconPrefab
    {
        [SerializeField]
        private string id;
        [SerializeField]
        private GameObject prefab;

        public string Id
        {
            get
            {
                return id;
            }
        }

        public GameObject Prefab
        {
            get
            {
                return prefab;
            }
        }
    }
}
