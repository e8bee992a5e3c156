/*
 * Event data carrying a category name, which is an empty string when the parameterless constructor
 * is used.
 */
using System;

namespace CalvaFen.EventLog
{
    public class NewCategoryEventArgs : EventArgs
    {
        public NewCategoryEventArgs() : this(String.Empty)
        {

        }
        public NewCategoryEventArgs(String eventname)
        {
            this.CategoryName = eventname;
        }

        public String CategoryName { get; set; }

    }
}
