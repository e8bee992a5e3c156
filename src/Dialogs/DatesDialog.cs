/*
 * Shows a small fixed-size dialog with one date picker and the shared dialog buttons; the caller
 * reads the picked day back after OK.
 */
using System;
using System.Windows.Forms;

namespace CalvaFen.Dialogs
{
    /// <summary>
    /// Asks for one date, today unless set; OK keeps the chosen date in SelectedDate.
    /// </summary>
    public class DatesDialog : Form
    {
        private readonly DateTimePicker picker = new DateTimePicker { Format = DateTimePickerFormat.Short, Dock = DockStyle.Top };

        public DatesDialog()
        {
            Text = "Välj betaldatum";
            Size = new System.Drawing.Size(300, 130);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.Add(picker);
            DialogButtons.Add(this);
        }

        public DateTime SelectedDate
        {
            // Date drops the time part, so the getter returns midnight of the chosen day even when
            // a time was set.
            get { return picker.Value.Date; }
            set { picker.Value = value; }
        }
    }
}
