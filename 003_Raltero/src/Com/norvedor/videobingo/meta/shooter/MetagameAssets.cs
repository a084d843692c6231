/*
 * Holds two settable references, a shooter reference cache and an object pool manager, in one
 * object.
 */
using com.norvedor.videobingo.meta.shooter;

namespace com.norvedor.videobingo.meta.shooter
{
    public class MetagameAssets
    {
		public MetagameShooterReferenceCache References { get; set; }
		public ObjectPoolManager PooledAssets {get; set; }
    }
    
}
