/*
 * Carries the progress of a download loop to event handlers, with a readable size string that
 * scales bytes to kB, MB or GB in steps of 1024.
 */
using System;

namespace BELNOLIO.WebUpdating
{
    public class DownloadProgressInfoArgs : EventArgs
    {
        public int FileCount { get; set; }

        public string[] Files { get; set; }

        public string CurrentFile { get; set; }

        public long BytesDownloaded { get; set; }

        public string NiceBytesDownloaded { get {


            double k = Convert.ToDouble(BytesDownloaded) / 1024;

            // For example, 1,536,000 bytes gives k = 1500, which is not below 1000, so the value
            // falls through to 1.46 MB.
            if (k < 1000)
                return string.Format("{0:F2} kB", k);

     

            double x = k / 1024;

            if (x < 1000)
                return string.Format("{0:F2} MB", x);

            double y = x / 1024;

                return string.Format("{0:F2} GB", y);


        } }

        
    }
}
