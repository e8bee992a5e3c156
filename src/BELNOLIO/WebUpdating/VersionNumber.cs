/*
 * Holds the four numeric parts of a dotted version string; each part stays zero when it is left
 * unset.
 */
namespace BELNOLIO.WebUpdating
{
    public class VersionNumber
    {
        public int Major
        {
            get;
            set;
        }
        public int Minor
        {
            get;
            set;
        }
        public int Release
        {
            get;
            set;
        }
        public int Build
        {
            get;
            set;
        }
    }
}
