/*
 * Contract for a command object: Execute performs it, while Retain and Release mark it held or let
 * go.
 */
namespace com.norvedor.videobingo.zenject
{
    public interface ICommand
    {
        void Execute();
        void Retain();
        void Release();
    }
}
