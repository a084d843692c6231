/*
 * Reports completion of the current progression node to the server: after the base command runs,
 * it sends a collection request holding a new session state and routes the typed reply into the
 * shared OnCallback handling.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace com.norvedor.videobingo.meta.collection1
{
	public class OnMetaNodeCompletionCommand : OnMetaProgressNodeComplete
	{
		public override void Execute()
		{
			base.Execute();
			var request = new VBCollectionMiniGameRoot();

			var state = new VBCollectionSessionState();
			request.rootObject = state;
			ProcessNodeComplete<VBCollectionMiniGameRoot, MetagameCollection1SpinResultVO, VBCollectionMiniGameSpinParams>( request, OnCallbackPvt, true );
			VBLog.LeaveBreadcrumb("[OnMetaNodeCompletionComman]: Request : " + JsonConvert.SerializeObject(request));
		}
		/// <summary>
		/// A null result is treated as failure and passed on as the error flag; any exception here
		/// is logged and not rethrown.
		/// </summary>
		private void OnCallbackPvt( MetagameCollection1SpinResultVO result)
		{
			try
			{
				// server response
				if (result != null) 
				{
					VBLog.LeaveBreadcrumb("[OnMetaNodeCompletionCommand]: Response : " + JsonConvert.SerializeObject(result));
				} 
				else 
				{
					VBLog.LeaveBreadcrumb ("[OnMetaNodeCompletionCommand]: Response : HasException");
				}

				IMetaSpinResultVO baseResult = (IMetaSpinResultVO)result;

				OnCallback(baseResult, (result == null), false);
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException ( new LogException ( "[OnMetaNodeCompletionCommand]: OnCallbackPvt: Error" , ex ));
			}    
		}
	}
}
