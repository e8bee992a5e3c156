// Stand-in for the maker's licence library BELNOLIO.License. It always refuses: Validate() is false
// and HasFeature(...) is false for every feature, whatever file or settings it is given.
namespace BELNOLIO.License
{
    public class BELNOLIOLicence
    {
        public class AppInfo
        {
            public string appname;
            public string version;
            public string users;
        }

        public BELNOLIOLicence(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public AppInfo App { get; } = new AppInfo();

        public bool Validate()
        {
            return false;
        }

        public bool HasFeature(string feature)
        {
            return false;
        }
    }
}
