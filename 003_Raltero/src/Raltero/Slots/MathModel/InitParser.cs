/*
 * Template for init parsers: ParseData first lets the subclass fill its models from the data
 * dictionary, then gives the same dictionary to each optional postprocessor in list order. When no
 * postprocessor list is bound, the field is null and parsing ends after the subclass step.
 */
using System.Collections.Generic;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;
using Zenject;

namespace Raltero.Slots.MathModel
{
	public abstract class InitParser : IInitParser
	{
		private readonly List<IInitParserPostprocessor> _parserPostprocessors;

		protected InitParser([InjectOptional]List<IInitParserPostprocessor> parserPostprocessors)
		{
			_parserPostprocessors = parserPostprocessors;
		}

		protected abstract void PopulateCommonModels(Dictionary<string, object> data);

		public void ParseData(Dictionary<string, object> data)
		{
			PopulateCommonModels(data);

			if (_parserPostprocessors == null)
			{
				return;
			}

			foreach (var parserPostprocessor in _parserPostprocessors)
			{
				parserPostprocessor.Parse(data);
			}
		}
	}
}
