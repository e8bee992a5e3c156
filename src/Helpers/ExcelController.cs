using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using CalvaFen.Models;
using OfficeOpenXml;

namespace CalvaFen.Helpers
{
    /// <summary>
    /// Reads and writes Excel workbooks (.xlsx) with EPPlus.
    /// </summary>
    public static class ExcelController
    {
        /// <summary>
        /// The zero-based index and the name of each sheet in the workbook, in workbook order.
        /// </summary>
        public static List<Tuple<int, string>> GetSheetsWithIndex(string file)
        {
            using (var package = new ExcelPackage(new FileInfo(file)))
            {
                return package.Workbook.Worksheets.Select((w, i) => Tuple.Create(i, w.Name)).ToList();
            }
        }

        /// <summary>
        /// The cell's value as text, or null for an empty cell. Numbers are written with a period
        /// as decimal separator whatever the culture, e.g. 1234.5 gives "1234.5".
        /// </summary>
        public static string CellAsString(ExcelWorksheet sheet, string address)
        {
            var value = sheet.Cells[address].Value;
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static string CellAsString(ExcelWorksheet sheet, string column, int row)
        {
            return CellAsString(sheet, column + row);
        }

        /// <summary>
        /// Reads the named sheet from startCell to its last used cell. Each cell keeps the type
        /// the workbook holds (text as string, numbers as double, empty as DBNull). When
        /// firstRowIsData is false the first row gives the column titles and is not a data row.
        /// </summary>
        public static DataTable LoadSheetIntoTable(string file, string sheetName, string startCell, bool firstRowIsData)
        {
            using (var package = new ExcelPackage(new FileInfo(file)))
            {
                var sheet = package.Workbook.Worksheets[sheetName];
                var table = new DataTable(sheetName);
                var start = new ExcelAddress(startCell);
                var end = sheet.Dimension.End;

                for (int col = start.Start.Column; col <= end.Column; col++)
                {
                    // Without titles the columns get the default names Column1, Column2 ...
                    table.Columns.Add(firstRowIsData ? null : Convert.ToString(sheet.Cells[start.Start.Row, col].Value), typeof(object));
                }

                for (int row = firstRowIsData ? start.Start.Row : start.Start.Row + 1; row <= end.Row; row++)
                {
                    var dataRow = table.NewRow();
                    for (int col = start.Start.Column; col <= end.Column; col++)
                    {
                        dataRow[col - start.Start.Column] = sheet.Cells[row, col].Value ?? DBNull.Value;
                    }
                    table.Rows.Add(dataRow);
                }

                return table;
            }
        }

        /// <summary>
        /// Writes the result rows to a new .xlsx at path, replacing any file there, with the
        /// column titles of the result list as the first row when withHeader is set.
        /// </summary>
        public static void ExportResults(ImportResult[] results, string path, bool withHeader)
        {
            var titles = new[] { "Fakturanr.", "Typ", "Ordernr.", "Kund", "Status", "Referens", "Betaldatum", "Förfallodatum", "Valuta", "Betalt belopp", "Utgående saldo", "Avskrivet belopp", "Belopp i fil" };
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Resultat");
                int row = 1;
                if (withHeader)
                {
                    for (int col = 0; col < titles.Length; col++)
                    {
                        sheet.Cells[row, col + 1].Value = titles[col];
                    }
                    row++;
                }

                foreach (var r in results)
                {
                    var values = new object[] { r.InvoiceNr, r.TypeOfInvoice, r.OrderNr, r.CustomerName, r.StatusText, r.Reference, r.PaymentDate, r.DueDate, r.Currency, r.Amount, r.Saldo, r.WriteOffAmount, r.FileAmount };
                    for (int col = 0; col < values.Length; col++)
                    {
                        sheet.Cells[row, col + 1].Value = values[col];
                    }
                    sheet.Cells[row, 7, row, 8].Style.Numberformat.Format = "yyyy-mm-dd";
                    row++;
                }

                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                package.SaveAs(new FileInfo(path));
            }
        }
    }
}
