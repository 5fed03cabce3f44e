/*
 * Base for a selectable list of strings. The constructor fills the list from GetStrings and
 * preselects GetDefaultIndex, leaving no selection if the list is null or the index is out of
 * range. Setting Value raises SelectedValueChanged before storing it.
 */
using System;
using System.Collections.Generic;

namespace TALBERO.Base
{
    public abstract class StringProvider
    {
        public event StringValueChanged SelectedValueChanged;

        protected IList<string> strings;
        protected string selected;

        public string Value
        {
            get
            {
                return this.selected;
            }
            set
            {
                if (this.selected != value)
                {
                    if (SelectedValueChanged != null) SelectedValueChanged(value);

                    this.selected = value;
                }
            }
        }
        public IList<string> Values
        {
            get
            {
                return this.strings;
            }
        }

        protected abstract IList<string> GetStrings();
        protected virtual int GetDefaultIndex()
        {
            return 0;
        }

        public StringProvider()
        {
            // These virtual calls run from the base constructor, before any subclass constructor
            // body.
            this.strings = this.GetStrings();
            int defaultIndex = this.GetDefaultIndex();

            if (this.strings != null && defaultIndex >= 0 && defaultIndex < this.strings.Count)
            {
                this.selected = this.strings[defaultIndex];
            }
        }
    }
}
