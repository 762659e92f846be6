/*
 * Typed list of Tag items, filled by Field.Load from the Tag elements under a field, with
 * forwarding Add, Remove, Insert and Contains and a read-only typed indexer.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class TagCollection : CollectionBase
    {
        public Tag Add(Tag value)
        {
            base.List.Add(value);
            return value;
        }

        public void AddRange(Tag[] values)
        {
            foreach (Tag item in values)
                this.Add(item);
        }

        public void Remove(Tag value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, Tag value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(Tag value)
        {
            return base.List.Contains(value);
        }

        public Tag this[int index]
        {
            get
            {
                // Explicit cast: out-of-range indexes throw ArgumentOutOfRangeException and a
                // non-Tag element throws InvalidCastException.
                return (Tag)base.List[index];
            }
        }
    }
}
