using System.Windows.Forms;

namespace CalvaFen.Dialogs
{
    /// <summary>
    /// Lists the sheets of a workbook (DataSource) for the file in Path; OK puts the chosen
    /// sheet's name in Sheet, which stays null when none is chosen.
    /// </summary>
    public class SelectExcelSheetDialog : Form
    {
        private readonly ListBox sheets = new ListBox { Dock = DockStyle.Fill };
        private readonly Label file = new Label { Dock = DockStyle.Top, AutoEllipsis = true, Height = 35 };

        public SelectExcelSheetDialog()
        {
            Text = "Välj blad att läsa in";
            Size = new System.Drawing.Size(400, 300);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var cancel = new Button { Text = "Avbryt", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.Click += (s, e) => Sheet = sheets.SelectedItem as string;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(sheets);
            Controls.Add(file);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string[] DataSource
        {
            get { return sheets.DataSource as string[]; }
            set { sheets.DataSource = value; }
        }

        public string Path
        {
            get { return file.Text; }
            set { file.Text = value; }
        }

        public string Sheet { get; set; }
    }
}
