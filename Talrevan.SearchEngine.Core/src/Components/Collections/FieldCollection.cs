/*
 * Typed list of Field items on CollectionBase, forwarding to the base List, with an extra lookup
 * by field name.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class FieldCollection : CollectionBase
    {
        /// <summary>
        /// Returns the same instance so a caller can create, store and keep using an item in one
        /// expression; null is rejected by CollectionBase validation.
        /// </summary>
        public Field Add(Field value)
        {
            base.List.Add(value);
            return value;
        }

        public void AddRange(Field[] values)
        {
            foreach (Field item in values)
                this.Add(item);
        }

        public void Remove(Field value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, Field value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(Field value)
        {
            return base.List.Contains(value);
        }

        /// <summary>
        /// Compares names case-insensitively by lowering both sides and returns true on the first
        /// match; a null argument throws NullReferenceException.
        /// </summary>
        public bool Contains(string value)
        {
            foreach (Field f in List)
                if (f.Name.ToLower().Equals(value.ToLower()))
                    return true;

            return false;
        }

        public int IndexOf(Field value)
        {
            return base.List.IndexOf(value);
        }
    }
}
