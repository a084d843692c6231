/*
 * Runs the base command step and releases itself; the installer routes four audio signals here.
 */
using com.norvedor.framelib;
using Zenject;

namespace com.norvedor.videobingo
{
    public class AudioCommand : VBCommand
    {
        [Inject] public AudioVO vo { get; set; }

        public override void Execute()
        {
            base.Execute();

            Release();
        }
    }
}
