/*
 * Typed list of Parameter definitions on CollectionBase, adding case-insensitive lookups by
 * parameter name alongside the forwarding members.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class ParameterCollection : CollectionBase
    {
        public Parameter Add(Parameter value)
        {
            base.List.Add(value);
            return value;
        }

        public void AddRange(Parameter[] values)
        {
            foreach (Parameter item in values)
                this.Add(item);
        }

        public void Remove(Parameter value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, Parameter value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(Parameter value)
        {
            return base.List.Contains(value);
        }

        /// <summary>
        /// Lowers both the argument and each Name before comparing and returns on the first match;
        /// a null argument throws NullReferenceException.
        /// </summary>
        public bool Contains(string value)
        {
            foreach (Parameter p in List)
                if (p.Name.ToLower().Equals(value.ToLower()))
                    return true;

            return false;
        }

        public Parameter this[int index]
        {
            get
            {
                return base.List[index] as Parameter;
            }
        }

        /// <summary>
        /// Returns the first parameter whose Name matches ignoring case, or null when none does;
        /// for example "Page" finds a parameter named "page". When names repeat, later entries are
        /// never returned here.
        /// </summary>
        public Parameter this[string name]
        {
            get
            {
                foreach (Parameter p in List)
                    if (p.Name.ToLower() == name.ToLower())
                        return p;

                return null;
            }
        }

        public int IndexOf(Parameter value)
        {
            return base.List.IndexOf(value);
        }
    }
}
