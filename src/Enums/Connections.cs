/*
 * Declares two enums, Connections and ApplicationFiles, with no values.
 */
namespace CalvaFen
{
    public enum Connections
    {
    }

    public enum ApplicationFiles
    {
    }
}
