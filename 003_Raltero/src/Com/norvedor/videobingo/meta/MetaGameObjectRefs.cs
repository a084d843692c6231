/*
 * Scene component that hands meta game objects assigned in the inspector, such as the TLC
 * container, panels, popups and buttons, to commands through plain getters. The dialog manager
 * comes from injection, and destroying the component clears three of the references.
 */
using com.norvedor.videobingo.loader;
using com.norvedor.videobingo.model;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta
{
	public class MetaGameObjectRefs : MonoBehaviour
	{
		public MetagameContainer metaGameContainer;
		/// <summary>
		/// InitMetaBingoCommand expects the first child of this object to carry OrderedExecution.
		/// </summary>
		public GameObject tlcContainer;
		[SerializeField] private GameObject collectionsPanel;
		[SerializeField] private GameObject clickHandler;
		[SerializeField] private MetagameFTUEView ftueView;
		[SerializeField] private MilestoneCompletePopup mileStoneCompletePopup;
		[SerializeField] private Button backToBingoBtn;
		[SerializeField] private Button metaGameHelpBtn;
		/// <summary>
		/// Please Use dialogManager
		/// </summary>
		[SerializeField] private DialogManager _dialogManager = default;
		/// <summary>
		/// Filled by injection, separately from the serialized _dialogManager above.
		/// </summary>
		[Inject] public DialogManager dialogManager;

		[Inject] private CommonGameObjectRefs commonGameObjectRefs;
		
		void Start()
		{				
		}

		void OnDestroy()
		{
			// Only these three fields are cleared; the other getters keep returning their
			// references.
			metaGameContainer = null;
			_dialogManager = null;
			metaGameHelpBtn = null;
		}
		
		public GameObject GetTlcContainer()
		{
			return tlcContainer;
		}

		public MetagameContainer GetMetaGameContainer()
		{
			return metaGameContainer;
		}

		public GameObject GetCollectionsPanel()
		{
			return collectionsPanel;
		}

		public GameObject GetClickHandler()
		{
			return clickHandler;
		}

		public MetagameFTUEView GetFTUEView()
		{
			return ftueView;
		}

		public MilestoneCompletePopup GetMileStoneCompletePopup()
		{
			return mileStoneCompletePopup;
		}
		
		public Button GetBackToBingoBtn()
		{
			return backToBingoBtn;
		}

		public Button GetMetagameHelpBtn()
		{
			return metaGameHelpBtn;
		}
	}
}
