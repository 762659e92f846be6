/*
 * Typed list of Option choices on CollectionBase. Its Clone makes an independent copy, which
 * Parameter.Load uses to build working options from the configured ones.
 */
using System;
using System.Collections;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.Components.Collections
{
    public class OptionCollection : CollectionBase
    {
        public Option Add(Option value)
        {
            base.List.Add(value);
            return value;
        }

        public void AddRange(Option[] values)
        {
            foreach (Option item in values)
                this.Add(item);
        }

        public void Remove(Option value)
        {
            base.List.Remove(value);
        }

        public void Insert(int index, Option value)
        {
            base.List.Insert(index, value);
        }

        public bool Contains(Option value)
        {
            return base.List.Contains(value);
        }

        public Option this[int index]
        {
            get
            {
                return (Option)base.List[index];
            }
        }

        public int IndexOf(Option value)
        {
            return base.List.IndexOf(value);
        }

        /// <summary>
        /// Creates new Option objects and copies only Text, Main and Value; Selected is not copied,
        /// so every cloned option starts unselected, and later changes to either list's items don't
        /// reach the other.
        /// </summary>
        public OptionCollection Clone()
        {
            OptionCollection newOptions = new OptionCollection();

            for (int i = 0; i < this.Count; i++)
            {
                Option newOption = new Option();
                newOption.Text = this[i].Text;
                newOption.Main = this[i].Main;
                newOption.Value = this[i].Value;

                newOptions.Add(newOption);
            }

            return newOptions;
        }
    }
}
