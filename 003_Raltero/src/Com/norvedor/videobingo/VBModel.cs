/*
 * Base model with an empty Reset for subclasses to override.
 */
namespace com.norvedor.videobingo
{
	public class VBModel
	{
		public virtual void Reset() { }
	}
}
