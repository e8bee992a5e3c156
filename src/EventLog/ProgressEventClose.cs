/*
 * Event data carrying an event name; the parameterless constructor stores an empty string instead.
 */
using System;

namespace CalvaFen.EventLog
{
    public class ProgressEventClose :EventArgs
    {
        public ProgressEventClose() : this(string.Empty)
        {

        }
        public ProgressEventClose(string eventname)
        {
            this.EventName = eventname;
        }
        public string EventName { get; set; }
    }
}
