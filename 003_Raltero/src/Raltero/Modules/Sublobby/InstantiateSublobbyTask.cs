/*
 * Asynchronous orchestration task that builds a prefab name from the current sublobby id plus a
 * fixed suffix. It asks the asset service to instantiate the prefab under the current screen's
 * transform. On callback it assigns the world camera, registers the object with the activation
 * service, then completes. Abort completes the task early and sets a flag so that a late callback
 * does nothing.
 */
using Frame.AssetLoading;
using Frame.Logger;
using Frame.Orchestration;
using Frame.ScreenManagement;
using UnityEngine;

namespace Raltero.Modules.Sublobby
{
	public class InstantiateSublobbyTask : TimedAbstractTask, IAbortable
	{
		private readonly ISublobbyActivationModel _sublobbyActivationModel;
		private readonly ISublobbyActivationService _sublobbyActivationService;
		private readonly IAssetLoadingService _assetsService;
		private readonly IScreenModel _screenModel;
		private readonly IScreenManager _screenManager;
		private bool aborted;

		public InstantiateSublobbyTask(ISublobbyActivationModel sublobbyActivationModel,
			ISublobbyActivationService sublobbyActivationService, IAssetLoadingService assetsService, IScreenModel screenModel,
			IScreenManager screenManager)
		{
			_sublobbyActivationModel = sublobbyActivationModel;
			_sublobbyActivationService = sublobbyActivationService;
			_assetsService = assetsService;
			_screenModel = screenModel;
			_screenManager = screenManager;
		}

		public override void Execute()
		{
			base.Execute();
			// For example, id "beach" plus the suffix gives "beach_sublobby".
			string prefabName = _sublobbyActivationModel.SublobbyId + SublobbyBundleFileSuffix.SUBLOBBY;

			RalteroLog.LeaveBreadcrumbTrail(prefabName);
			// Reset on each run so that an abort from an earlier run does not swallow this run's
			// callback.
			aborted = false;
			_assetsService.InstantiatePrefab(prefabName, _screenModel.CurrentScreenTransform, OnSublobbyInstantiated);
		}

		private void OnSublobbyInstantiated(GameObject sublobbyInstance)
		{
			//Check this to make sure that we've not aborted after we started instantiation
			if (!aborted)
			{
				_screenManager.AssignWorldCamera(sublobbyInstance);
				_sublobbyActivationService.RegisterSublobbyInstance(sublobbyInstance);

				Complete();
			}
		}

		public void Abort()
		{
			// The flag is set before Complete so that an instantiation callback arriving
			// afterwards skips camera assignment and registration.
			aborted = true;

			Complete();
		}
	}
}
