/*
 * Typed list of TargetUrlGroup items on CollectionBase, the same element type
 * AvailableTargetUrlQueue hands out; every member forwards to the base List.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class TargetUrlGroupCollection : CollectionBase
    {
        public TargetUrlGroup Add(TargetUrlGroup value)
        {
            base.List.Add(value);
            return value;
        }

        /// <summary>
        /// Adds in array order through Add, so a null element throws ArgumentNullException after
        /// the earlier ones are stored, and a null array throws before any are added.
        /// </summary>
        public void AddRange(TargetUrlGroup[] values)
        {
            foreach (TargetUrlGroup item in values)
                this.Add(item);
        }

        public void Remove(TargetUrlGroup value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, TargetUrlGroup value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(TargetUrlGroup value)
        {
            return base.List.Contains(value);
        }

        public TargetUrlGroup this[int index]
        {
            get
            {
                return base.List[index] as TargetUrlGroup;
            }
        }

        public int IndexOf(TargetUrlGroup value)
        {
            return base.List.IndexOf(value);
        }
    }
}
