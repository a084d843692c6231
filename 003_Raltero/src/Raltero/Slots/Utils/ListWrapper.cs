/*
 * Holds a Unity-serialized array exposed as IList<T>. Arrays have a fixed size, so calling Add
 * through List throws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Utils
{
	[System.Serializable]
	public class ListWrapper<T> 
	{
        [SerializeField] T[] list;
        public IList<T> List { get { return list; } }

		public ListWrapper ()
		{
		}

		public ListWrapper (T[] list)
		{
			this.list = list;
		}
	}
}
