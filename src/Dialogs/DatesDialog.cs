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
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var cancel = new Button { Text = "Avbryt", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(picker);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public DateTime SelectedDate
        {
            get { return picker.Value.Date; }
            set { picker.Value = value; }
        }
    }
}
