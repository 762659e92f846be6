/*
 * Typed list of Erase rules on CollectionBase; each member forwards to the base List, so order,
 * duplicates and index checks follow the inner ArrayList, and the default validation rejects null
 * on Add and Insert.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class EraseCollection:CollectionBase
	{
        public Erase Add(Erase value)
        {
            base.List.Add(value);
            return value;
        }

        public void AddRange(Erase[] values)
        {
            foreach (Erase item in values)
                this.Add(item);
        }

        /// <summary>
        /// Throws ArgumentException when the item is not in the list.
        /// </summary>
        public void Remove(Erase value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, Erase value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(Erase value)
        {
            return base.List.Contains(value);
        }

        public int IndexOf(Erase value)
        {
            return base.List.IndexOf(value);
        }
	}
}
