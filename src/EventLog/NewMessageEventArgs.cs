/*
 * Event data for a new message, with an optional numeric icon.
 */
using System;

namespace CalvaFen.EventLog
{
    public class NewMessageEventArgs : EventArgs
    {
        public NewMessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; set; }

        /// <summary>
        /// Stays null unless set.
        /// </summary>
        public int? Icon { get; set; }
    }
}
