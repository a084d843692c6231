/*
 * Builds the sublobby's scrolling row of machine tiles. SetItems sizes the container for the
 * machines plus a fixed number of coming-soon slots, then spawns tiles one at a time. Each prefab,
 * named from a prefix plus the game id, is instantiated through the asset service, and the next
 * spawn waits _spawnMachineInterval seconds. After the last machine, spawning continues with
 * coming-soon tiles. Tile clicks and unlocks are forwarded as events to the presenter, which the
 * view registers itself with in Start; spawning stops once a game starts or the view is destroyed.
 */
using Frame.AssetLoading;
using Raltero.Services.ScreenManagerService;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Modules.Sublobby
{
    public class SublobbyView : MonoBehaviour
    {
        [SerializeField] private string _machinePrefix = "machine_";
        [SerializeField] private string _comingSoonMachineName = "comingsoon";
        [SerializeField] private GameObject _itemsContainer;
        /// <summary>
        /// Number of extra coming-soon slots, both reserved in the width and spawned after the
        /// machines.
        /// </summary>
        [SerializeField] private int _comingSoonInstances = 3;
        /// <summary>
        /// Width per slot. The total content width is (machine count + coming-soon count) * this
        /// value.
        /// </summary>
        [SerializeField] private float _machineWidth = 425;
        [SerializeField] private float _spawnMachineInterval = 0.25f;
        [SerializeField] private ScrollRect _scrollRect;
        [SerializeField] private RectTransform _activationPanel;

        public event Action<string, Vector2, int> OnMachineClickedEvent;
        public event Action<string> OnGameRequested;
        public event Action<string> OnMachineUnlockedEvent;

        private List<ISublobbyMachineDataModel> _machines;
        private List<SublobbyMachineView> _machineViews = new List<SublobbyMachineView>();
        private Presenter<SublobbyView> _presenter;
        private IScreenManager _screenManager;

        private IAssetLoadingService _assetService;
        /// <summary>
        /// Set by StartGame and OnDestroy, and checked after each spawn delay.
        /// </summary>
        private bool _stopMachineInstantiation = false;
        /// <summary>
        /// Index of the tile being spawned. Values from the machine count upward stand for
        /// coming-soon tiles.
        /// </summary>
        private int _machineInstanceIndex = 0;

        [Inject]
        private void Init(Presenter<SublobbyView> presenter,
                          IAssetLoadingService assetService,
                          IScreenManager screenManager)
        {
            this._presenter = presenter;
            this._assetService = assetService;
            this._screenManager = screenManager;
        }

        private void Start()
        {
            this._presenter.RegisterView(this);
        }

        public void SetItems(List<ISublobbyMachineDataModel> machines)
        {
            this._machines = machines;
            RectTransform rect = this._itemsContainer.GetComponent<RectTransform>();
            // For example, 10 machines and 3 coming-soon slots at width 425 give (10 + 3) * 425 =
            // 5525.
            rect.sizeDelta = new Vector2((machines.Count + this._comingSoonInstances) * this._machineWidth, rect.sizeDelta.y);

            this.SetScrollContainerSize();
            this._machineInstanceIndex = 0;
            // The list must be non-empty, since AddNextMachine reads index 0 straight away.
            this.AddNextMachine();
        }

        private void AddNextMachine()
        {
            var machine = this._machines[this._machineInstanceIndex];
            var prefabName = this._machinePrefix + machine.Product.GameId;
            // A missing prefab or container is logged as a handled exception, and the chain moves
            // on to the next machine after the usual delay.
            if (_assetService.AssetExists(prefabName)
                && this._itemsContainer != null)
            {
                _assetService.InstantiatePrefab(prefabName, this._itemsContainer.transform,
                (go) =>
                {
                    // The callback may arrive after this view is destroyed. Unity's null check on
                    // this catches that case, and the new instance is then destroyed instead of
                    // continuing the chain.
                    if (go != null)
                    {
                        // The next spawn is scheduled only from this callback, so appending keeps
                        // tiles in the same order as the machine list.
                        go.transform.SetAsLastSibling();
                        var machineView = go.GetComponent<SublobbyMachineView>();
                        machineView.SetMachine(machine);
                        machineView.SetActivationPanel(this._activationPanel);
                        machineView.OnMachineClicked += OnMachineClicked;
                        machineView.OnMachineUnlocked += OnMachineUnlocked;
                        this._machineViews.Add(machineView);

                        if (this != null)
                        {
                            this.StartCoroutine(this.WaitToInstantiateNextMachine());
                        }
                        else
                        {
                            this._assetService.DestroyInstance(go);
                        }
                    }
                    else if (this != null)
                    {
                        this.StartCoroutine(this.WaitToInstantiateNextMachine());
                    }
                });
            }
            else
            {
                Frame.Logger.RalteroLog.LogHandledException(new SublobbyMachineInstantiationException(machine.Product.Sku));
                this.StartCoroutine(this.WaitToInstantiateNextMachine());
            }
        }

        /// <summary>
        /// Chains the spawns. Each spawn schedules this, which advances the index and spawns either
        /// the next machine or, for indices from Count to Count + _comingSoonInstances - 1, a
        /// coming-soon tile. For example, with 2 machines and 3 slots, indices 2, 3 and 4 are
        /// coming-soon and index 5 ends the chain.
        /// </summary>
        private IEnumerator WaitToInstantiateNextMachine()
        {
            yield return new WaitForSeconds(this._spawnMachineInterval);
            if (!this._stopMachineInstantiation)
            {
                this._machineInstanceIndex++;
                if (this._machineInstanceIndex < this._machines.Count)
                {
                    this.AddNextMachine();
                }
                else if (this._machineInstanceIndex < this._machines.Count + _comingSoonInstances)
                {
                    this.AddComingSoon();
                }
            }
        }

        private void AddComingSoon()
        {
            // If the coming-soon prefab is missing, nothing is scheduled and the chain ends here.
            if (_assetService.AssetExists(this._comingSoonMachineName))
            {
                _assetService.InstantiatePrefab(this._comingSoonMachineName, this._itemsContainer.transform, (go) =>
                  {
                      if (go != null)
                      {
                          go.transform.SetAsLastSibling();
                          // Coming-soon tiles get the activation panel for visibility but no
                          // model, so their EnableButton and lock updates do nothing.
                          var machine = go.GetComponent<SublobbyMachineView>();
                          machine.SetActivationPanel(this._activationPanel);
                          this._machineViews.Add(machine);
                      }
                      if (this != null)
                      {
                          this.StartCoroutine(this.WaitToInstantiateNextMachine());
                      }
                      else
                      {
                          this._assetService.DestroyInstance(go);
                      }
                  });
            }
        }

        /// <summary>
        /// All buttons are disabled first so no other tile can be clicked. The index is looked up
        /// by game id in the model list and is -1 if the id is absent.
        /// </summary>
        private void OnMachineClicked(ISublobbyMachineDataModel model, Vector2 screenPosition)
        {
            this.EnableMachines(false);
            var index = this._machines.FindIndex(a => a.Product.GameId == model.Product.GameId);
            OnMachineClickedEvent?.Invoke(model.Product.GameId, screenPosition, index);
        }

        public void StartGame()
        {
            this._stopMachineInstantiation = true;
        }

        private void OnMachineUnlocked(string machineSku)
        {
            OnMachineUnlockedEvent?.Invoke(machineSku);
        }

        private void SetScrollContainerSize()
        {
            // Applies the same slot width formula as SetItems, this time to the scroll rect's
            // content.
            var sizeDeltaX = (_machines.Count + this._comingSoonInstances) * this._machineWidth;
            var content = _scrollRect.content;
            content.sizeDelta = new Vector2(sizeDeltaX, content.sizeDelta.y);
        }

        private void EnableMachines(bool value)
        {
            foreach (var machine in this._machineViews)
            {
                machine.EnableButton(value);
            }
        }

        private void OnDestroy()
        {
            this._stopMachineInstantiation = true;
            this._presenter?.Dispose();
            // Unhooks and destroys every spawned tile, coming-soon ones included.
            foreach (var machineView in this._machineViews)
            {
                machineView.OnMachineClicked -= OnMachineClicked;
                machineView.OnMachineUnlocked -= OnMachineUnlocked;
                this._assetService.DestroyInstance(machineView.gameObject);
            }
        }

        /// <summary>
        /// Forwards scroll changes to every tile, so visibility updates without waiting for the 0.1
        /// s timer.
        /// </summary>
        public void ScrollChanged()
        {
            foreach(var machine in this._machineViews)
            {
                machine.UpdateVisibility();
            }
        }
    }
}
