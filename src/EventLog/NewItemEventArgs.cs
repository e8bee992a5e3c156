/*
 * Event data that carries a single item name, set from the constructor argument.
 */
using System;

namespace CalvaFen.EventLog
{
    public class NewItemEventArgs : EventArgs
    {
        public NewItemEventArgs(String itemname)
        {
            this.ItemName = itemname;
        }

        public String ItemName { get; set; }
    }
}
