/*
 * Typed list of QueryResult items on CollectionBase, adding Contains and an indexer that look
 * results up by Identity without regard to case.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class QueryResultCollection : CollectionBase
    {
        public QueryResult Add(QueryResult value)
        {
            base.List.Add(value);
            return value;
        }

        public void AddRange(QueryResult[] values)
        {
            foreach (QueryResult item in values)
                this.Add(item);
        }

        public void Remove(QueryResult value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, QueryResult value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(QueryResult value)
        {
            return base.List.Contains(value);
        }

        /// <summary>
        /// Lowers both sides before comparing and stops at the first match; a null identity
        /// argument throws NullReferenceException.
        /// </summary>
        public bool Contains(string identity)
        {
            foreach (QueryResult item in List)
                if (item.Identity.ToLower().Equals(identity.ToLower()))
                    return true;

            return false;
        }

        public QueryResult this[int index]
        {
            get
            {
                // Uses as, so a foreign element reads as null, while an index out of range throws.
                return base.List[index] as QueryResult;
            }
        }

        /// <summary>
        /// Linear scan in insertion order that returns the first result whose Identity matches
        /// ignoring case, or null; for example "ABC" and "abc" find the same entry.
        /// </summary>
        public QueryResult this[string identity]
        {
            get
            {
                foreach (QueryResult qr in List)
                    if (qr.Identity.ToLower() == identity.ToLower())
                        return qr;

                return null;
            }
        }

        public int IndexOf(QueryResult value)
        {
            return base.List.IndexOf(value);
        }
    }
}
