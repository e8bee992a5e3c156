/*
 * Event data that carries one integer count, set by the constructor.
 */
using System;


namespace CalvaFen.EventLog
{
    public class ProgressEventBeginEventArgs : EventArgs
    {
        public ProgressEventBeginEventArgs(int count)
        {
            this.Count = count;
        }

        public int Count { get; set; }
    }
}
