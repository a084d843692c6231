/*
 * Applies a metagame spin result: it forwards the result's collectibles through UpdateCollectible
 * when there are any, and dispatches the FTUE info signal for a player new to the metagame.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta
{
	public class MetaGameSpinResultCommand : VBCommand
	{
		[InjectAttribute]
		public IMetaSpinResultVO resultVO { get; set; }

		[InjectAttribute]
		public UpdateCollectible updateCollectible { get; set; }

		[InjectAttribute]
		public PlayerModel playerModel { get; set; }

		[InjectAttribute]
		public MetaFTUEShowInfoSignal showInfoSignal { get; set; }

		public override void Execute()
		{
			base.Execute();

			System.Collections.Generic.Dictionary<int, int> collectibles = resultVO.GetCollectibles();
			// A null collectibles dictionary skips the update entirely instead of sending an empty
			// one.
			if (collectibles != null)
			{
				updateCollectible.Dispatch(collectibles);
			}

			if (playerModel.IsUserNewToMetagame == true)
			{
				showInfoSignal.Dispatch();
			}
		}
	}
}
