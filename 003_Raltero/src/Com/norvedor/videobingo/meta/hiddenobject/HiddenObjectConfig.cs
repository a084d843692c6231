/*
 * Serializable container that pairs a list of level-node records with a list of milestone records.
 */
using System;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	[Serializable]
	public class HiddenObjectConfig
	{
		public List<MetaLevelInfo> nodes;
		public List<VBMilestoneDataVO> milestones;
	}
}
