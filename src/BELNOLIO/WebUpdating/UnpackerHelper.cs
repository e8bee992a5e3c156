// SKELETON (to be filled for issue 6)
using System;
using BELNOLIO.WebUpdating.Modelsw;

namespace BELNOLIO.WebUpdating
{
    public class UnpackerHelper
    {
        public string Unpacker { get; set; }
        public string WorkFolder { get; set; }
        public UpdateInstructionModel Instructions { get; private set; }
        public void UnPack(string file) => throw new NotImplementedException();
        public void LoadInstructions() => throw new NotImplementedException();
        public string[] GetFiles(string folder) => throw new NotImplementedException();
    }
}
