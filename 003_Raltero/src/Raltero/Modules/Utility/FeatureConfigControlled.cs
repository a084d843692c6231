/*
 * Deactivates its GameObject on injection when the listed feature flags fail the Any or All rule;
 * an empty list counts as enabled. Construct sets the rule for objects built in code and must run
 * before injection to take effect there.
 */
using Frame.FeatureConfig;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Utility
{
	public class FeatureConfigControlled : MonoBehaviour
	{
		public enum LogicOp { Any, All }

		[SerializeField] private LogicOp logic;
		[SerializeField] private string[] featureConfigs;

		private IFeatureConfigModel _featureConfigModel;

		public void Construct(LogicOp logic, string[] featureConfigs)
		{
			this.logic = logic;
			this.featureConfigs = featureConfigs;
		}
    
		[Inject]
		public void Init(IFeatureConfigModel featureConfigModel)
		{
			_featureConfigModel = featureConfigModel;
			// Only an object that is already active gets evaluated; it is never switched on here.
			if (this.gameObject.activeSelf)
			{
				var activeState = IsFeatureEnabled();
				this.gameObject.SetActive(activeState);
			}
		}

		public bool IsFeatureEnabled()
		{
			if (featureConfigs.Length < 1)
			{
				return true;
			}
        
			// Any starts false and returns on the first true flag; All starts true and returns on
			// the first false one. Example: All with flags true then false gives false.
			bool initialState = logic == LogicOp.Any ? false : true;
        
			foreach (var featureConfig in featureConfigs)
			{
				bool result = false;
				_featureConfigModel.TryGetConfigValueAsBool(featureConfig, out result);
				if (result != initialState)
				{
					return result;
				}
			}
			
			return initialState;
		}
	}
}
