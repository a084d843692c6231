/*
 * Moves its GameObject along serialized path points with iTween at constant speed, facing along
 * the path, starting from Start. Each arrival invokes the point's enter event. A stop point halts
 * and turns toward its look target until GoToNextPoint is called again, which first invokes that
 * point's leave event. After the last point the object wraps to the first when loop is set;
 * otherwise it stays put.
 */
using UnityEngine;

namespace Raltero.Modules.Utility
{
    public class LinearPathController : MonoBehaviour
    {
        [SerializeField] private PathPoint[] path;
        [SerializeField] private float speed;
        [SerializeField] private float lookTime;
        [SerializeField] private bool loop;
        [SerializeField] private bool isLocal;

        /// <summary>
        /// Starts at -1 so the first GoToNextPoint moves to point 0.
        /// </summary>
        private int _index = -1;
        private bool stopped;

        public void GoToNextPoint()
        {
            if (stopped)
            {
                stopped = false;
                path[_index].OnPointLeave?.Invoke();
            }
            
            _index++;
            
            // Without loop, _index stays past the end, and later calls only increment it and
            // return.
            if (_index >= path.Length)
            {
                if (loop)
                    _index = 0;
                else
                    return;
            }

            // iTween calls OnPointReached by name on this GameObject when the move ends, so that
            // method's name has to stay in step with this string.
            iTween.MoveTo(gameObject, iTween.Hash("position", path[_index].Point, 
                "orienttopath", true, 
                "looktime", lookTime, 
                "speed", speed, 
                "islocal", isLocal, 
                "easetype", iTween.EaseType.linear, 
                "oncompletetarget", gameObject, 
                "oncomplete", "OnPointReached"));
        }

        void Start()
        {
            GoToNextPoint();
        }
        private void LookToTarget()
        {
            var target = path[_index].LookTarget;

            if (target != null)
                iTween.LookTo(gameObject, target.position, path[_index].LookTime);
        }

        private void OnPointReached()
        {
            path[_index].OnPointEnter?.Invoke();
            
            // A stop point ends the chain here; movement resumes only through an outside
            // GoToNextPoint call.
            if (path[_index].Stop)
            {
                stopped = true;
                LookToTarget();
                return;
            }
            
            GoToNextPoint();
        }
    }
}
