/*
 * Unity property attribute holding a ListPropertyOptions value, which is given at construction and
 * can be changed afterwards.
 */
using UnityEngine;

namespace Raltero.Slots.Utils
{
	public class ListOptionsAttribute : PropertyAttribute
    {
        public ListPropertyOptions Options { get; set; }

        public ListOptionsAttribute(ListPropertyOptions options)
        {
            Options = options;
        }
    }
}
