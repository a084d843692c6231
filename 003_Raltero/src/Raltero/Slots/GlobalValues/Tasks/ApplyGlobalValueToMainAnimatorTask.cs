/*
 * A sequence task that reads one global value of the configured type and hands it to the main
 * animator executor. Bool, int and float values go to the named parameter, while a string value is
 * passed as the name of a trigger to set and the parameter name is ignored. Every path, including
 * an empty value ID or an unknown type, ends in Complete, so the sequence carries on after a
 * logged error.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;
using Zenject;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;

namespace Raltero.Slots.GlobalValues.Tasks
{
	[SPKTask("ApplyGlobalValueToMainAnimator", Description = "Reads value of global bool and applies it to the main animator." +
															 "If value type is 'String' then that value is treated as a name of a trigger" +
															 "that will be set. Parameter name is ignored in that case.")]
	[SPKParameter("Value ID", typeof(string), Index = 0)]
	[SPKParameter("Value Type", typeof(GlobalValueType), Index = 1)]
	[SPKParameter("Parameter Name", typeof(string), Index = 2)]
	public class ApplyGlobalValueToMainAnimatorTask : AbstractTask
	{
		private string valueID;
		private GlobalValueType valueType;
		/// <summary>
		/// Kept as a plain string because the executor takes names rather than hashes; unlike the
		/// view task, only the value ID is checked for emptiness.
		/// </summary>
		private string parameterName;
		private IGlobalValuesReader globalValuesReader;
		private IMainAnimatorCustomParameterExecutor executor;

		public ApplyGlobalValueToMainAnimatorTask(
			string valueID,
			GlobalValueType valueType,
			string parameterName,
			IGlobalValuesReader globalValuesReader,
			IMainAnimatorCustomParameterExecutor executor)
		{
			this.valueID = valueID;
			this.valueType = valueType;
			this.parameterName = parameterName;
			this.globalValuesReader = globalValuesReader;
			this.executor = executor;
		}

		public override void Execute()
		{
			if (string.IsNullOrEmpty(valueID))
			{
				UnityEngine.Debug.LogError("[ApplyGlobalValueToAnimatedViewParameter] :Invalid value ID");
				Complete();
				return;
			}

			switch (valueType)
			{
				case GlobalValueType.Bool:
					var boolVal = globalValuesReader.GetBool(valueID);
					executor.SetBoolParameter(parameterName, boolVal);
					break;
				case GlobalValueType.Int:
					var intVal = globalValuesReader.GetInt(valueID);
					executor.SetIntParameter(parameterName, intVal);
					break;
				case GlobalValueType.Float:
					var floatVal = globalValuesReader.GetFloat(valueID);
					executor.SetFloatParameter(parameterName, floatVal);
					break;
				case GlobalValueType.String:
					var stringVal = globalValuesReader.GetString(valueID);
					// The trigger name comes from the value store at run time, not from the task's
					// own parameter.
					executor.SetTriggerParameter(stringVal);
					break;
				default:
					UnityEngine.Debug.LogErrorFormat("[ApplyGlobalValueToAnimatedViewParameter] :Unknown type '{1}' of value '{0}'", valueID, valueType);
					break;
			}

			Complete();
		}
	}
}
