// Stand-in for the maker's shared library BELNOLIOCommonViews (not served): only the members CalvaFen calls.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BELNOLIOCommonViews.Helpers
{
    public static class DataGridViewHelper
    {
        /// <summary>Turns on the grid's protected DoubleBuffered property.</summary>
        public static void DoubleBuffer(DataGridView grid)
        {
            typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(grid, true, null);
        }
    }
}

namespace BELNOLIOCommonViews.Utility
{
    /// <summary>Resolves assemblies that are not beside the exe from the folders given to Init.</summary>
    public static class AssemblyLocator
    {
        private static string[] folders = new string[0];

        public static void Init(params string[] candidates)
        {
            folders = candidates.Where(f => !string.IsNullOrWhiteSpace(f) && Directory.Exists(f)).ToArray();
            AppDomain.CurrentDomain.AssemblyResolve -= Resolve;
            AppDomain.CurrentDomain.AssemblyResolve += Resolve;
        }

        private static Assembly Resolve(object sender, ResolveEventArgs args)
        {
            var file = new AssemblyName(args.Name).Name + ".dll";
            var path = folders.Select(f => Path.Combine(f, file)).FirstOrDefault(File.Exists);
            return path == null ? null : Assembly.LoadFrom(path);
        }
    }
}
