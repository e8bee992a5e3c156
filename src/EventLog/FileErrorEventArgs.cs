/*
 * Event data for a file error: a message plus a file name, which the one-argument constructor sets
 * to an empty string.
 */
using System;

namespace CalvaFen.EventLog
{
   public class FileErrorEventArgs : EventArgs
    {
        public FileErrorEventArgs(String error) : this(error, String.Empty)
        {
        }

        public FileErrorEventArgs(String error, String filename)
        {
            this.ErrorMessage = error;
            this.Filename = filename;
        }
        public String ErrorMessage { get; set; }

        public String Filename { get; set; }
    }
}
