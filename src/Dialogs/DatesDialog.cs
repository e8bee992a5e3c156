// SKELETON (to be filled for issue 4)
using System;
using System.Windows.Forms;

namespace CalvaFen.Dialogs
{
    public class DatesDialog : Form
    {
        public DateTime SelectedDate { get; set; } = DateTime.Today;
    }
}
