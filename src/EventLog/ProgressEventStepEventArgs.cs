/*
 * Event data holding a private count, which is 1 unless another value is passed to the
 * constructor.
 */
using System;

namespace CalvaFen.EventLog
{
    public class ProgressEventStepEventArgs : EventArgs
    {
        int count = 1;
        public ProgressEventStepEventArgs() : this(1)
        {
        }
        public ProgressEventStepEventArgs(int count)
        {
            this.count = count;
        }
    }
}
