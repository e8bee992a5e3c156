/*
 * Holds one named profile kept in StdAppSettings' Profiles list.
 */
namespace CalvaFen.DataTypes
{
    public class Profile
    {
        public string Name { get; set; }
    }
}
