/*
 * Parameterless signal that MetagameZombieSpinResultCommand dispatches after applying a spin
 * result.
 */
using com.norvedor.videobingo.zenject;
using UnityEngine;
using FrameLib;

namespace com.norvedor.videobingo.meta.shooter 
{
	public class ShowZombieLevel : Signal{}
}
