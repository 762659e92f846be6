/*
 * Typed list of TargetPage items on CollectionBase, with case-insensitive lookups by Identity; the
 * string indexer scans while holding the inner list's SyncRoot.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class TargetPageCollection : CollectionBase
    {
        public TargetPage Add(TargetPage value)
        {
            base.List.Add(value);
            return value;
        }

        public void AddRange(TargetPage[] values)
        {
            foreach (TargetPage item in values)
                this.Add(item);
        }

        public void Remove(TargetPage value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, TargetPage value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(TargetPage value)
        {
            return base.List.Contains(value);
        }

        /// <summary>
        /// Returns true on the first case-insensitive Identity match; this scan takes no lock, and
        /// a null identity throws NullReferenceException.
        /// </summary>
        public bool Contains(string identity)
        {
            foreach (TargetPage tp in List)
                if (tp.Identity.ToLower().Equals(identity.ToLower()))
                    return true;

            return false;
        }

        public TargetPage this[int index]
        {
            get
            {
                return base.List[index] as TargetPage;
            }
        }

        public TargetPage this[string identity]
        {
            get
            {
                // The lock on InnerList.SyncRoot is held for the whole scan and released on return
                // from inside the block; it only excludes other code that locks the same object.
                lock (base.InnerList.SyncRoot)
                {
                    foreach (TargetPage tp in List)
                        if (identity.ToLower() == tp.Identity.ToLower())
                            return tp;
                }

                // No match, including an empty list, gives null.
                return null;
            }
        }

        public int IndexOf(TargetPage value)
        {
            return base.List.IndexOf(value);
        }
    }
}
