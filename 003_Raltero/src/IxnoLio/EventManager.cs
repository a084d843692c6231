/*
 * Holds, per event name, a priority-ordered list of callbacks and runs them in that order when the
 * name is triggered. Callbacks may register, remove or call HaltTriggering while a trigger runs.
 * The static _triggering counter is shared by nested triggers, so a halt stops only the innermost
 * one.
 */
using System.Collections.Generic;

namespace IxnoLio
{
    public class EventManager : SceneSingleton<EventManager>
    {
        public delegate void EventCallback(object[] param);
        private static int _triggering;

        private class EventResponder : System.IComparable
        {
            public EventCallback Callback { get; set; }
            public float Priority { get; set; }
            public EventResponder(EventCallback cb, float p) { this.Callback = cb; this.Priority = p; }
            /// <summary>
            /// Higher Priority sorts first: with this at 5 and other at 2 the result is -1, so this
            /// comes first; anything that is not an EventResponder sorts after.
            /// </summary>
            public int CompareTo(object obj)
            {
                var other = obj as EventResponder;
                if (other == null) return 1;
                if (other.Priority < this.Priority)
                    return -1;
                if (other.Priority == this.Priority)
                    return 0;
                return 1;
            }
        }

        private Dictionary<string, List<EventResponder>> _events = new Dictionary<string, List<EventResponder>>();

        static public void RegisterEvent( string name, EventCallback func, float priority = 0f )
        {
            List<EventResponder> cblist;
            if( Instance._events.TryGetValue( name, out cblist ) )
            {
                // A callback already under this name keeps its first priority; registering it
                // again with another priority changes nothing.
                if( FindResponder( cblist, func ) == -1 )
                    cblist.Add( new EventResponder( func, priority ) );
            }
            else
            {
                cblist = new List<EventResponder>();
                cblist.Add( new EventResponder( func, priority ) );
                Instance._events[ name ] = cblist;
            }
            cblist.Sort();
        }

        static public void RemoveEvent( string name, EventCallback func )
        {
            if( !Exists )
                return;

            List<EventResponder> eList;
            if( Instance._events.TryGetValue( name, out eList ) )
            {
                int lIndex = FindResponder( eList, func );

                if( lIndex != -1 )
                    eList.RemoveAt( lIndex );
            }
        }

        static public void TriggerEvent( string name, params object[] param)
        {
            List<EventResponder> eList;
            if( Instance._events.TryGetValue( name, out eList ) )
            {
                _triggering++;
                int tThen = _triggering;
                // Trace: the outer trigger raises the counter to 1 and a nested one raises it to
                // 2. A halt inside the nested one drops it to 1, so the nested loop stops and
                // skips its own decrement. The outer loop, still at 1 >= 1, goes on.
                for( int i=0; i<eList.Count && _triggering >= tThen; i++ )
                {
                    var responder = eList[i];
                    if (responder.Callback != null)
                    {
                        responder.Callback( param );
                    }
                    int now = eList.IndexOf( responder );
                    // A callback may have changed the list, so the responder is looked up again.
                    // If it was removed, i - 1 makes the next step visit the entry that slid into
                    // its place, as when A removes itself from [A, B, C] and B comes next.
                    i = now != -1 ? now : i - 1;
                }
                if( _triggering == tThen )
                    _triggering--;
            }
        }

        static public void HaltTriggering()
        {
            _triggering--;
        }

        static private int FindResponder( List<EventResponder> list, EventCallback cb )
        {
            for( int i=0; i<list.Count; i++ )
            {
                if( list[i].Callback == cb )
                    return i;
            }

            return -1;
        }
    }
}
