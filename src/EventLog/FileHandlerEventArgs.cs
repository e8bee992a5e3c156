/*
 * Event data naming one file; the parameterless constructor stores an empty string as the name.
 */
using System;


namespace CalvaFen.EventLog
{
    public class FileHandlerEventArgs : EventArgs
    {
        public FileHandlerEventArgs() : this(string.Empty)
        {

        }

        public FileHandlerEventArgs(string filename)
        {
            this.Filename = filename;
        }

        public String Filename { get; set; }
    }
}
