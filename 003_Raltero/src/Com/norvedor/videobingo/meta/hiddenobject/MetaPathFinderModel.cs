/*
 * Path-finder metagame state: the engine config set by InitMetaPathFinderCommand, the latest spin
 * result and an FTUE flag, plus lookups into engineConfig.nodes. Each lookup takes the first node
 * whose id equals the level and falls back to a default when none matches; engineConfig must be
 * set before any lookup.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaPathFinderModel : MetagameModel
	{
		public MetaPathFinderGameEngine engineConfig { get; set; }
		public MetaPathFinderSpinResultVO resultVO { get; set; }
		public bool isFTUEAvailable { get; set; }

		public string GetNodeName(int level)
		{
			MetagameLevelInfo node = engineConfig.nodes.Find(z => z.id == level);
			if (node != null)
			{
				return node.name;
			}
			return "";
		}

		/// <summary>
		/// A level that is not in nodes returns 0; for example, level 7 with no node of id 7 needs
		/// 0 collectibles.
		/// </summary>
		public override int GetCollectiblesRequiredForLevel(int level)
		{
			MetagameLevelInfo node = engineConfig.nodes.Find(z => z.id == level);
			if (node != null)
			{
				return node.collectiblesRequired;
			}
			return 0;
		}

		public int GetAwardForLevel(int level)
		{
			MetagameLevelInfo node = engineConfig.nodes.Find(z => z.id == level);
			if (node != null)
			{
				return node.award;
			}
			return 0;
		}

		/// <summary>
		/// Returns null when no node has that id, so callers must check the result.
		/// </summary>
		public MetagameLevelInfo GetLevelInfo(int level)
		{
			MetagameLevelInfo node = engineConfig.nodes.Find(z => z.id == level);
			if (node != null)
			{
				return node;
			}
			return null;
		}
	}
}
