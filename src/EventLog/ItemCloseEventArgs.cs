/*
 * Event data with no fields, so only its type carries meaning.
 */
using System;

namespace CalvaFen.EventLog
{
    public class ItemCloseEventArgs : EventArgs
    {
        public ItemCloseEventArgs()
        {
        }

    }
}
