/*
 * Base command whose Execute, Retain and Release do nothing until overridden.
 */
namespace com.norvedor.videobingo.zenject
{
    public class Command : ICommand
    {
        public virtual void Execute() { }
        public virtual void Retain() { }
        public virtual void Release() { }
    }
}
