// Stand-in for the unpacker program innounp.exe that UpdateController fetches from
// UNPACKER_URL and UnpackerHelper runs on the downloaded installation file.
// The stand-in's installation file is a zip whose entries are {app}/..., {commonappdata}/...,
// {commondocs}/... (and optional files at its root); they are written into the folder given.
// Usage: innounp.exe -x -d<folder> <installation file>
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Unpacker
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var folder = args.FirstOrDefault(a => a.StartsWith("-d"))?.Substring(2);
            var file = args.LastOrDefault();
            if (!args.Contains("-x") || string.IsNullOrEmpty(folder) || file == null || file.StartsWith("-"))
            {
                Console.Error.WriteLine("Usage: innounp -x -d<folder> <installation file>");
                return 2;
            }
            try
            {
                ZipFile.ExtractToDirectory(file, folder);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
