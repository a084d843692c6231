/*
 * Zenject SceneContext subclass that adds no members of its own.
 */
using Zenject;
using UnityEngine.SceneManagement;

namespace com.norvedor.videobingo.zenject
{
  public class VBSceneContext : SceneContext
  {
  }
}
