/*
 * Holds two caller-board view flags, both set true by the constructor; this class's Reset leaves
 * them unchanged.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
	public class CallerBoardModel : VBModel
	{
		
		public bool isViewActive {
			get;
			set;
		}

		public bool isViewForcedOpen {
			get;
			set;
		}

		public CallerBoardModel()
		{
			isViewActive = true;
			isViewForcedOpen = true;
		}


		public override void Reset()
		{
			base.Reset();
		}
	}
}
