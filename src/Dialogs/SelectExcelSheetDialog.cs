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
            Controls.Add(sheets);
            Controls.Add(file);
            DialogButtons.Add(this).Click += (s, e) => Sheet = sheets.SelectedItem as string;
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
