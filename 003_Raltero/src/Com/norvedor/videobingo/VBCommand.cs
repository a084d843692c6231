/*
 * Base for the game's commands, with an Execute that does nothing.
 */
namespace com.norvedor.videobingo
{
    public class VBCommand : zenject.Command
    {
        public override void Execute()
        {
        }
    }
}
