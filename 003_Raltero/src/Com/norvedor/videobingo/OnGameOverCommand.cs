/*
 * Runs the base command and releases at once, doing no other work.
 */
namespace com.norvedor.videobingo
{
    public class OnGameOverCommand : VBCommand
    {
        public override void Execute()
        {
            base.Execute();
            
            Release();
        }
    }
}
