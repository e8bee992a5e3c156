using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BELNOLIO.WebUpdating.Modelsw;

namespace BELNOLIO.WebUpdating
{
    /// <summary>
    /// Unpacks an installation file into the work folder (its {app}, {commonappdata} and
    /// {commondocs} folders) and lists what was unpacked.
    /// </summary>
    public class UnpackerHelper
    {
        /// <summary>The instructions an update carries, at the root of the unpacked work folder.</summary>
        public const string INSTRUCTIONS_FILENAME = "updateinstructions.xml";

        public string Unpacker { get; set; }
        public string WorkFolder { get; set; }
        public UpdateInstructionModel Instructions { get; private set; }

        /// <summary>
        /// Runs the unpacker on the installation file and waits for it: innounp -x -d{WorkFolder} {file}.
        /// </summary>
        public void UnPack(string file)
        {
            using (var prc = new Process())
            {
                prc.StartInfo.FileName = Unpacker;
                prc.StartInfo.Arguments = string.Format("-x \"-d{0}\" \"{1}\"", WorkFolder, file);
                prc.StartInfo.UseShellExecute = false;
                prc.StartInfo.CreateNoWindow = true;
                prc.Start();
                prc.WaitForExit();
                if (prc.ExitCode != 0)
                    throw new Exception(string.Format("Unpacking {0:s} failed ({1})", file, prc.ExitCode));
            }
        }

        /// <summary>Reads the update's instructions; null when it carries none.</summary>
        public void LoadInstructions()
        {
            Instructions = null;
            string file = Path.Combine(WorkFolder, INSTRUCTIONS_FILENAME);
            if (!File.Exists(file))
                return;
            using (var stream = File.OpenRead(file))
                Instructions = (UpdateInstructionModel)new XmlSerializer(typeof(UpdateInstructionModel)).Deserialize(stream);
        }

        /// <summary>
        /// The files unpacked under the work folder's folder ({app} etc.), relative to it; none
        /// when the update has no such folder.
        /// </summary>
        public string[] GetFiles(string folder)
        {
            string root = Path.Combine(WorkFolder, folder);
            if (!Directory.Exists(root))
                return new string[0];
            return Directory.GetFiles(root, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(root.Length).TrimStart(Path.DirectorySeparatorChar))
                .ToArray();
        }
    }
}
