/*
 * Zenject GameObjectContext subclass that adds no members of its own.
 */
using Zenject;

namespace com.norvedor.videobingo.zenject
{
  public class VBGameObjectContext : GameObjectContext
  {
  }
}
