// SKELETON (to be filled for issue 4)
using System.Windows.Forms;

namespace CalvaFen.Dialogs
{
    public class SelectExcelSheetDialog : Form
    {
        public string[] DataSource { get; set; }
        public string Path { get; set; }
        public string Sheet { get; set; }
    }
}
