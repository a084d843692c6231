/*
 * A sequence task that reads a global int and applies one arithmetic operation with the configured
 * operand. It then clamps the result into the configured range and writes it back under the same
 * ID before completing.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.GlobalValues.Tasks
{
    [SPKTask("AdjustGlobalIntValue", Description = "Adjusts the value of the global integer parameter")]
	[SPKParameter("Value ID", typeof(string), Index = 0)]
	[SPKParameter("Operation", typeof(IntOperation), Index = 1)]
	[SPKParameter("Value", typeof(int), Index = 2)]
	[SPKParameter("Min", typeof(int), Index = 3)]
	[SPKParameter("Max", typeof(int), Index = 4)]
	public class AdjustGlobalIntValueTask : AbstractTask
	{
		private readonly IntOperation _operation;
		private readonly string _valueId;
		private readonly int _value;
		private readonly int _min;
		private readonly int _max;

		private readonly IGlobalValuesReader _globalValuesReader;
		private readonly IGlobalValuesWriter _globalValuesWriter;

		public AdjustGlobalIntValueTask(
			string valueID,
			IntOperation operation,
			int value,
			int min,
			int max,
			IGlobalValuesReader globalValuesReader,
			IGlobalValuesWriter globalValuesWriter)
		{
			_min = min;
			_max = max;
			_value = value;
			_valueId = valueID;
			_operation = operation;
			_globalValuesReader = globalValuesReader;
			_globalValuesWriter = globalValuesWriter;
		}

		public override void Execute()
		{
			// An unset ID reads as 0, so ADD on a fresh ID starts from zero.
			var val = _globalValuesReader.GetInt(_valueId);

			switch (_operation)
			{
				case IntOperation.SET:
					val = _value;
					break;
				case IntOperation.ADD:
					val += _value;
					break;
				case IntOperation.MINUS:
					val -= _value;
					break;
				case IntOperation.MULTIPLY:
					val *= _value;
					break;
				case IntOperation.DIVIDE:
					// An operand of 0 throws DivideByZeroException here and for MODULUS, so
					// nothing is written and Complete is not reached.
					val /= _value;
					break;
				case IntOperation.MODULUS:
					val %= _value;
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}

			// Clamping applies after every operation, even SET: for example, 8 ADD 5 with min 0
			// and max 10 gives 13, which is stored as 10.
			val = Mathf.Clamp(val, _min, _max);
			_globalValuesWriter.SetInt(_valueId, val);

			Complete();
		}
	}
}
