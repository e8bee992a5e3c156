/*
 * Decides whether an input file is read over SFTP. It returns true only for Walley files, and only
 * when a Walley SFTP profile exists with a non-blank username, password and hostname.
 */
using System.Linq;
using CalvaFen.Enums;

namespace CalvaFen.Action
{
    public static class SelectInputMethod
    {
        public static bool ShouldUseSftp(InputFileType inputFile)
        {
            // Takes the first profile whose Vendor matches the Walley name; if there is none, this
            // is null and the method returns false.
            var walleySftp = Globals.Instance.Settings.SftpProfiles.FirstOrDefault(x => x.Vendor == Defs.Transformers.Walley.ToString());
            if (walleySftp != null && inputFile == InputFileType.Walley && !string.IsNullOrWhiteSpace(walleySftp.Username) && !string.IsNullOrWhiteSpace(walleySftp.Password) && !string.IsNullOrWhiteSpace(walleySftp.Hostname))
            {
                return true;
            }

            return false;
        }
    }
}
