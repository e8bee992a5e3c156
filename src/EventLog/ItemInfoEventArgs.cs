/*
 * Event data holding a single informational message, settable after construction.
 */
using System;

namespace CalvaFen.Eventlog
{
    public class ItemInfoEventArgs:EventArgs
    {
        /// <summary>
        /// Message becomes empty, not null.
        /// </summary>
        public ItemInfoEventArgs() : this(string.Empty) { }
        public ItemInfoEventArgs(string msg)
        {
            Message = msg;
        }

        public string Message { get; set; }
    }
}
