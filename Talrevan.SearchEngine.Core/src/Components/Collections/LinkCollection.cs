/*
 * Typed list of Link definitions on CollectionBase; members forward to the base List, and the
 * read-only indexer casts each element back to Link.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class LinkCollection : CollectionBase
    {
        public Link Add(Link value)
        {
            base.List.Add(value);
            return value;
        }

        public void AddRange(Link[] values)
        {
            foreach (Link item in values)
                this.Add(item);
        }

        public void Remove(Link value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, Link value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(Link value)
        {
            return base.List.Contains(value);
        }

        public Link this[int index]
        {
            get
            {
                // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException, and the
                // explicit cast would throw InvalidCastException for an element of another type.
                return (Link)base.List[index];
            }
        }

        public int IndexOf(Link value)
        {
            return base.List.IndexOf(value);
        }
    }
}
