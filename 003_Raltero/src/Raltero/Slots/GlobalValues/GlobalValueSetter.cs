/*
 * A scene component that writes one configured value into the global value store when Execute is
 * called. The serialized type picks which of the four value fields is written under the serialized
 * ID, and the other three are ignored.
 */
using Raltero.Slots.GlobalValues;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GlobalValues
{
	public class GlobalValueSetter : MonoBehaviour
	{
		[SerializeField]
		private GlobalValueType valueType;

		[SerializeField]
		private string valueID;

		[SerializeField]
		private bool boolValue;

		[SerializeField]
		private int intValue;

		[SerializeField]
		private float floatValue;

		[SerializeField]
		private string stringValue;

		private IGlobalValuesWriter globalValuesWriter;

		/// <summary>
		/// Lets code that creates the component set the same fields the inspector would; nothing is
		/// written until Execute runs.
		/// </summary>
		public void Construct(GlobalValueType valueType, string valueID, bool boolValue, int intValue, float floatValue, string stringValue)
		{
			this.valueType = valueType;
			this.valueID = valueID;

			this.boolValue = boolValue;
			this.intValue = intValue;
			this.floatValue = floatValue;
			this.stringValue = stringValue;
		}

		[Inject]
		public void InitDependencies(IGlobalValuesWriter globalValuesWriter)
		{
			this.globalValuesWriter = globalValuesWriter;
		}

		public void Execute()
		{
			// A null or empty ID is logged as an error and nothing is written.
			if (string.IsNullOrEmpty(this.valueID))
			{
				UnityEngine.Debug.LogErrorFormat(gameObject, "Invalid value ID of type '{0}'", valueType);
				return;
			}

			switch (valueType)
			{
				case GlobalValueType.Bool:
					globalValuesWriter.SetBool(valueID, boolValue);
					break;
				case GlobalValueType.Int:
					globalValuesWriter.SetInt(valueID, intValue);
					break;
				case GlobalValueType.Float:
					globalValuesWriter.SetFloat(valueID, floatValue);
					break;
				case GlobalValueType.String:
					globalValuesWriter.SetString(valueID, stringValue);
					break;
				default:
					// Reached only for a type outside the four handled ones; in the format, {1} is
					// the type and {0} the ID.
					UnityEngine.Debug.LogErrorFormat(gameObject, "Unknown type '{1}' of value '{0}'", valueID, valueType);
					break;
			}
		}
	}
}
