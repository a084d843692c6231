/*
 * Command that runs only the base VBCommand Execute; the model and an isQuick flag are injected
 * into it.
 */
using Zenject;
using UnityEngine;

namespace com.norvedor.videobingo.meta.collection1
{
	public class ShowProgressPanelCommand : VBCommand
    {
		[Inject]
		public MetagameCollection1Model metaModel { get; set; }

		[Inject]
		public bool isQuick { get; set; }

		public override void Execute()
		{
            base.Execute();
		}
    }
}
