/*
 * Event data for an error: a message plus an optional exception, both settable after construction.
 */
using System;

namespace CalvaFen.EventLog
{
    public class ItemErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Leaves Ex null.
        /// </summary>
        public ItemErrorEventArgs(string error) : this(error, null)
        {
        }

        public ItemErrorEventArgs(string message, Exception ex)
        {
            ErrorMessage = message;
            Ex = ex;
        }

        public string ErrorMessage { get; set; }
        public Exception Ex { get; set; }
    }
}
