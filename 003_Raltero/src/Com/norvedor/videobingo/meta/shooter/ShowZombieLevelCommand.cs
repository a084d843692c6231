/*
 * Runs only the base command's Execute, with no extra behavior.
 */
using Zenject;
using FrameLib;
using UnityEngine;
using com.norvedor.videobingo.meta.shooter;
using FrameLib.Utilities;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ShowZombieLevelCommand : VBCommand 
	{
		public override void Execute () {
			base.Execute ();
		}
	}
}
