/*
 * Holds two path lists, both empty at the start: files that are never overwritten and files that
 * are always backed up. Each property reads and writes its backing field directly.
 */
using System.Collections.Generic;

namespace BELNOLIO.WebUpdating.Modelsw
{
    public class UpdateInstructionModel
    {
        public List<string> NeverOverwrites
        {
            get { return neverOverWrites; }
            set { neverOverWrites = value; }
        }

        public List<string> AlwaysBackup
        {
            get { return alwaysbackup; }
            set { alwaysbackup = value; }
        }

        private List<string> neverOverWrites = new List<string>();
        public List<string> alwaysbackup = new List<string>();

    }
}
