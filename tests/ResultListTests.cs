/*
 * Checks the count, sum and difference labels under the result grid as rows are checked one at a
 * time, all at once through the header box, or selected. A CDON file is imported with
 * ProviderImportTests.Run against invoice 1001 of 1000 and invoice 1002 of 500, which gives three
 * rows.
 */
using System.Linq;
using System.Windows.Forms;
using CalvaFen.Enums;
using Xunit;

namespace CalvaFen.Tests
{
    public class ResultListTests
    {
        /// <summary>
        /// Count, sum and difference labels, in that order.
        /// </summary>
        private static string[] Labels(Form form) => new[] { "lCountSelected", "labelSumOfSelected", "lDiffOfSelected" }.Select(l => TestSupport.Field<Label>(form, l).Text).ToArray();

        [Fact]
        public void CheckingRowsTheHeaderBoxAndSelectingRowsGiveCountSumAndDiff()
        {
            TestSupport.ResetData();
            CompanyFile.Create("Test AB", new[] { CompanyFile.Invoice(1001, 1000), CompanyFile.Invoice(1002, 500) });
            var file = ProviderImportTests.Write(TestSupport.NewFolder("in"), "cdon.txt", "2024-03-05, x, 1001, 1200,00\n2024-03-05, x, 1002, 300,00\n2024-03-05, x, 9999, 50,00\n");
            using (var form = TestSupport.NewAppForm())
            {
                ProviderImportTests.Run(form, InputFileType.CDON, file);
                var grid = TestSupport.Field<DataGridView>(form, "dgResult");
                var header = TestSupport.Field<CheckBox>(form, "HeaderCheckBox");
                Assert.Equal(3, grid.Rows.Count);

                // Row amounts 1000 (diff 200), 300 and 0 (diff 50).
                grid[0, 0].Value = true;
                // With one of three rows checked, the header box stays unchecked.
                Assert.False(header.Checked);
                Assert.Equal(new[] { "1", "1000,00", "200,00" }, Labels(form));

                // The box is ticked and its click handler run, which checks all three rows: 1000 +
                // 300 + 0 = 1300, and 200 + 50 = 250.
                header.Checked = true;
                TestSupport.Call(form, "HeaderCheckBox_MouseClick", header, null);
                Assert.Equal(new[] { "3", "1300,00", "250,00" }, Labels(form));

                // Unchecking the 300 row clears the header box and leaves 1000 with diff 250;
                // checking it again sets the box again.
                grid[0, 1].Value = false;
                Assert.False(header.Checked);
                Assert.Equal(new[] { "2", "1000,00", "250,00" }, Labels(form));
                grid[0, 1].Value = true;
                Assert.True(header.Checked);

                // With rows selected, the labels follow the selection (300 + 0, diff 50) even
                // though all three rows are checked.
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                grid.Rows[2].Selected = true;
                Assert.Equal(new[] { "2", "300,00", "50,00" }, Labels(form));
            }
        }
    }
}
