/*
 * Event data that carries a single company name, set from the constructor argument.
 */
using System;

namespace CalvaFen.EventLog
{
    public class CompanyChangedEventArgs : EventArgs
    {
        public CompanyChangedEventArgs(String newpath)
        {
            this.CompanyName = newpath;
        }

        public String CompanyName { get; set; }

    }
}
