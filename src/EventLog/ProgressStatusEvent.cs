/*
 * Event data that carries one status message string, set by the constructor.
 */
using System;

namespace CalvaFen.EventLog
{
    public class ProgressStatusEvent : EventArgs
    {
        public ProgressStatusEvent(string message)
        {
            this.StatusMessage = message;
        }
        public string StatusMessage { get; set; }
    }
}
