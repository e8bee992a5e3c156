// Stand-in for the maker's shared library BELNOLIO.Utils (not served): only the members CalvaFen calls.
namespace BELNOLIO.Utils
{
    public static class Encryption
    {
        public static string Key { get; private set; }

        /// <summary>Keeps the program's key; nothing in CalvaFen encrypts with it.</summary>
        public static void Init(string key)
        {
            Key = key;
        }
    }
}
