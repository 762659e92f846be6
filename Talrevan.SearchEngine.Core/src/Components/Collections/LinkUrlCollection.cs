/*
 * Typed list of the LinkUrl requests built by Link.Load, forwarding every member to the base List.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class LinkUrlCollection : CollectionBase
    {
        /// <summary>
        /// Null items are rejected by CollectionBase validation.
        /// </summary>
        public LinkUrl Add(LinkUrl value)
        {
            base.List.Add(value);
            return value;
        }

        public void AddRange(LinkUrl[] values)
        {
            foreach (LinkUrl item in values)
                this.Add(item);
        }

        public void Remove(LinkUrl value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, LinkUrl value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(LinkUrl value)
        {
            return base.List.Contains(value);
        }

        public LinkUrl this[int index]
        {
            get
            {
                // The as cast yields null instead of throwing for an element of another type, but
                // an out-of-range index still throws ArgumentOutOfRangeException.
                return base.List[index] as LinkUrl;
            }
        }

        public int IndexOf(LinkUrl value)
        {
            return base.List.IndexOf(value);
        }
    }
}
