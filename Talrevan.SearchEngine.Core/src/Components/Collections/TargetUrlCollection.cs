/*
 * Typed list of TargetUrl items on CollectionBase; each member forwards to the base List, so order
 * is insertion order unless Insert places an item elsewhere.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class TargetUrlCollection : CollectionBase
    {
        public TargetUrl Add(TargetUrl value)
        {
            base.List.Add(value);
            return value;
        }

        public void AddRange(TargetUrl[] values)
        {
            foreach (TargetUrl item in values)
                this.Add(item);
        }

        /// <summary>
        /// An item not in the list makes Remove throw ArgumentException.
        /// </summary>
        public void Remove(TargetUrl value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, TargetUrl value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(TargetUrl value)
        {
            return base.List.Contains(value);
        }

        public TargetUrl this[int index]
        {
            get
            {
                // The as cast yields null for a non-TargetUrl element; an index outside the list
                // throws ArgumentOutOfRangeException.
                return base.List[index] as TargetUrl;
            }
        }

        public int IndexOf(TargetUrl value)
        {
            return base.List.IndexOf(value);
        }
    }
}
