/*
 * Runs only the base command's Execute and adds nothing of its own when the metagame is left.
 */
using Zenject;
using FrameLib;
using FrameLib.Utilities;
using UnityEngine;

using com.norvedor.videobingo.meta.shooter;

namespace com.norvedor.videobingo.meta.shooter
{
    public class OnLeaveMetagameCommand : VBCommand 
    {
        public override void Execute()
        {
            base.Execute();
        }
    }
}
