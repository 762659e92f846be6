/*
 * Typed list of QueryCondition items on CollectionBase, with lookups by Identity string that
 * ignore case.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class QueryConditionCollection : CollectionBase
    {
        public QueryCondition Add(QueryCondition value)
        {
            base.List.Add(value);
            return value;
        }

        public void AddRange(QueryCondition[] values)
        {
            foreach (QueryCondition item in values)
                this.Add(item);
        }

        public void Remove(QueryCondition value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, QueryCondition value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(QueryCondition value)
        {
            return base.List.Contains(value);
        }

        /// <summary>
        /// Returns true on the first case-insensitive Identity match; an empty list gives false,
        /// and a null argument throws NullReferenceException.
        /// </summary>
        public bool Contains(string identity)
        {
            foreach (QueryCondition qc in List)
                if (qc.Identity.ToLower().Equals(identity.ToLower()))
                    return true;

            return false;
        }

        /// <summary>
        /// The as cast yields null for an element of another type instead of throwing; out-of-range
        /// indexes still throw.
        /// </summary>
        public QueryCondition this[int index]
        {
            get
            {
                return base.List[index] as QueryCondition;
            }
        }

        /// <summary>
        /// Scans in list order and returns the first match, so when two conditions share an
        /// Identity the later one is never returned; no match gives null.
        /// </summary>
        public QueryCondition this[string identity]
        {
            get
            {
                foreach (QueryCondition qc in List)
                    if (qc.Identity.ToLower() == identity.ToLower())
                        return qc;

                return null;
            }
        }

        public int IndexOf(QueryCondition value)
        {
            return base.List.IndexOf(value);
        }
    }
}
