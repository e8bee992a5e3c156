// Stand-in for the maker's shared library BELNOLIOCommonClasses (not served): only the members CalvaFen calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace BELNOLIOCommonClasses.Helpers
{
    /// <summary>Facts about the running program, read from its entry assembly.</summary>
    public static class AssemblyInfo
    {
        private static Assembly Exe => Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();

        public static string Product =>
            Exe.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? Exe.GetName().Name;

        public static string Version => Exe.GetName().Version.ToString();

        public static string ExeName => Path.GetFileName(Exe.Location);

        public static string ExeDirectory => Path.GetDirectoryName(Exe.Location);
    }

    /// <summary>Environment facts collected for support; kept in memory and traced.</summary>
    public static class EnvInfo
    {
        public static readonly Dictionary<string, string> Items = new Dictionary<string, string>();

        public static void Add(string key, string value)
        {
            Items[key] = value;
            Trace.WriteLine(key + ": " + value);
        }
    }

    public class CommonApplicationCommandLines
    {
    }
}

namespace BELNOLIOCommonClasses.Models
{
    public class ActionTypes
    {
    }
}
