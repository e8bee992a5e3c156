/*
 * Extension that reads the DisplayName attribute on a property and returns its text, or null when
 * the property has no such attribute.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace CalvaFen.Helpers
{
    public static class AttributesHelper
    {
        public static string GetDisplayName(this PropertyInfo p)
        {
            var att = p.GetCustomAttributes(typeof(DisplayNameAttribute), false).FirstOrDefault() as DisplayNameAttribute;
            if (att == null)
                return null;

            return att.DisplayName;
        }
    }

}
