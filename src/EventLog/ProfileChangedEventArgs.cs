/*
 * Event data that carries a single profile name, set from the constructor argument.
 */
using System;

namespace CalvaFen.EventLog
{
    public class ProfileChangedEventArgs : EventArgs
    {
        public ProfileChangedEventArgs(String profilename)
        {
            this.ProfileName = profilename;
        }

        public String ProfileName { get; set; }


    }
}
