/*
 * Event data holding a single warning message, settable after construction.
 */
using System;

namespace CalvaFen.Eventlog
{
    public class ItemWarningEventArgs : EventArgs
    {
        /// <summary>
        /// Message becomes empty, not null.
        /// </summary>
        public ItemWarningEventArgs() : this(string.Empty) { }

        public ItemWarningEventArgs(string msg)
        {
            Message = msg;
        }

        public string Message { get; set; }
    }
}
