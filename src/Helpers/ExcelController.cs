// SKELETON (to be filled for issue 4)
using System;
using System.Collections.Generic;
using System.Data;
using CalvaFen.Models;
using OfficeOpenXml;

namespace CalvaFen.Helpers
{
    public static class ExcelController
    {
        public static List<Tuple<int, string>> GetSheetsWithIndex(string file) => throw new NotImplementedException();
        public static string CellAsString(ExcelWorksheet sheet, string address) => throw new NotImplementedException();
        public static string CellAsString(ExcelWorksheet sheet, string column, int row) => throw new NotImplementedException();
        public static DataTable LoadSheetIntoTable(string file, string sheetName, string startCell, bool hasHeader) => throw new NotImplementedException();
        public static void ExportResults(ImportResult[] results, string path, bool withHeader) => throw new NotImplementedException();
    }
}
