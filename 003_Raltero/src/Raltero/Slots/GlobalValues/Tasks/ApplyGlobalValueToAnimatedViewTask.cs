/*
 * A sequence task that copies one global value onto an animator parameter of the view picked by
 * view ID, through IAnimatedViewsExecutor. The value type decides both which reader getter is used
 * and which executor setter receives the value. Bool, int and float values go to the parameter
 * hashed once from the parameter name, while a string value is itself hashed as a trigger name.
 * Every path ends in Complete, so bad configuration is logged but does not stall the sequence.
 */
using Raltero.Slots.Animation.AnimatedViews;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GlobalValues.Tasks
{
	[SPKTask("ApplyGlobalValueToAnimatedView", Description = "Reads value of global bool and applies it to the specified animator." +
	                                                         "If value type is 'String' then that value is treated as a name of a trigger" +
	                                                         "that will be set. Parameter name is ignored in that case.")]
	[SPKParameter("Value ID", typeof(string), Index = 0)]
	[SPKParameter("Value Type", typeof(GlobalValueType), Index = 1)]
	[SPKParameter("View ID", typeof(string), Index = 2)]
	[SPKParameter("Parameter Name", typeof(string), Index = 3)]
	public class ApplyGlobalValueToAnimatedViewTask : AbstractTask
	{
		private string valueID;
		private GlobalValueType valueType;
		private string viewID;
		/// <summary>
		/// Animator hash of the parameter name; it is not used when the value type is String.
		/// </summary>
		private int parameterNameHash;
		private IGlobalValuesReader globalValuesReader;
		private IAnimatedViewsExecutor animatedViewsExecutor;

		public ApplyGlobalValueToAnimatedViewTask(
			string valueID, 
			GlobalValueType valueType, 
			string viewID, 
			string parameterName, 
			IGlobalValuesReader globalValuesReader, 
			IAnimatedViewsExecutor animatedViewsExecutor)
		{
			this.valueID = valueID;
			this.valueType = valueType;
			this.viewID = viewID;

			// Hashing the name now to avoid doing it on every execution
			this.parameterNameHash = Animator.StringToHash(parameterName);

			this.globalValuesReader = globalValuesReader;
			this.animatedViewsExecutor = animatedViewsExecutor;
		}

		public override void Execute()
		{
			// Both IDs are checked before any value is read, so a missing ID only logs an error
			// and completes.
			if (string.IsNullOrEmpty(valueID))
			{
				UnityEngine.Debug.LogError("[ApplyGlobalValueToAnimatedViewParameter] :Invalid value ID");
				Complete();
				return;
			}

			if (string.IsNullOrEmpty(viewID))
			{
				UnityEngine.Debug.LogError("[ApplyGlobalValueToAnimatedViewParameter] :Invalid view ID");
				Complete();
				return;
			}

			switch (valueType)
			{
				case GlobalValueType.Bool:
					var boolVal = globalValuesReader.GetBool(valueID);
					animatedViewsExecutor.SetBool(viewID, parameterNameHash, boolVal);
					break;
				case GlobalValueType.Int:
					var intVal = globalValuesReader.GetInt(valueID);
					animatedViewsExecutor.SetInt(viewID, parameterNameHash, intVal);
					break;
				case GlobalValueType.Float:
					var floatVal = globalValuesReader.GetFloat(valueID);
					animatedViewsExecutor.SetFloat(viewID, parameterNameHash, floatVal);
					break;
				case GlobalValueType.String:
					var stringVal = globalValuesReader.GetString(valueID);
					// The string is read at run time, so its hash is taken on every execution
					// rather than once in the constructor.
					animatedViewsExecutor.SetTrigger(viewID, Animator.StringToHash(stringVal));
					break;
				default:
					UnityEngine.Debug.LogErrorFormat("[ApplyGlobalValueToAnimatedViewParameter] :Unknown type '{1}' of value '{0}'", valueID, valueType);
					break;
			}

			// Also reached after an unknown type, so the task completes even when nothing was
			// applied.
			Complete();
		}
	}
}
