/*
 * Reads the token fairy settings from the init data into the config model. If there is no mtf
 * section, or no tokenAwardConfig inside it, the feature is switched off. Otherwise it is switched
 * on when rewardsCategory or fakeOutWeightage is present, and each present section is passed to
 * the model. If neither section is present, the enabled state is left untouched.
 */
using System.Collections.Generic;
using System.Linq;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;
using Raltero.Slots.Features.TokenFairy.Models;

namespace Raltero.Slots.MathModel.PostProcessors
{
	public class MTFInitParser : IInitParserPostprocessor
	{
		private readonly ITokenFairyConfigModel _mtfConfigModel;
		
		public const string Mtf = "mtf";
		public const string TokenAwardConfig = "tokenAwardConfig";
		public const string RewardsCategory = "rewardsCategory";
		public const string FakeOutWeightage = "fakeOutWeightage";
		
		public MTFInitParser(ITokenFairyConfigModel mtfConfigModel)
		{
			_mtfConfigModel = mtfConfigModel;
		}

		public void Parse(Dictionary<string, object> data)
		{
			if (!data.ContainsKey(Mtf))
			{
				_mtfConfigModel.TokenFairyEnabled(false);
				return;
			}
			var mtfConfig = data[Mtf] as Dictionary<string, object>;
			if (!mtfConfig.ContainsKey(TokenAwardConfig))
			{
				_mtfConfigModel.TokenFairyEnabled(false);
				return;
			}
			var tokenWinConfig = mtfConfig[TokenAwardConfig] as Dictionary<string, object>;
			if (tokenWinConfig.ContainsKey(RewardsCategory))
			{
				_mtfConfigModel.TokenFairyEnabled(true);
				// Merges every category dictionary into one, so [{a: 1}, {b: 2}] becomes {a: 1, b:
				// 2}. A key repeated across categories makes Add throw.
				Dictionary<string, object> winCategory = new Dictionary<string, object>();
				var rewardsCategoryList = tokenWinConfig[RewardsCategory] as List<object>;
				foreach (var category in rewardsCategoryList)
				{
					var rewardsConfig = category as Dictionary<string, object>;
					foreach (var win in rewardsConfig)
					{
						winCategory.Add(win.Key, win.Value);
					}
				}
				_mtfConfigModel.PopulateRewardsWinCategroy(winCategory);
			}
			if (tokenWinConfig.ContainsKey(FakeOutWeightage))
			{
				_mtfConfigModel.TokenFairyEnabled(true);
				var fakeOutData = tokenWinConfig[FakeOutWeightage] as Dictionary<string, object>;
				// Each entry's list is converted with Convert.ToInt32, so {k: [1, 2]} gives k
				// mapped to [1, 2].
				Dictionary<string, List<int>> fakeOutWeightage = fakeOutData.ToDictionary(x => x.Key, x => (x.Value as List<object>).Select(System.Convert.ToInt32).ToList());
				_mtfConfigModel.PopulateFakeOutData(fakeOutWeightage);
			}
		}
	}
}
