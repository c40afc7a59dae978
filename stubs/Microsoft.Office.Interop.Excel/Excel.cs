// Stand-in for Microsoft.Office.Interop.Excel: Excel is a host program that can't run here, so
// this small library takes its place with only the members the import calls. It reads the
// workbook for real through ExcelDataReader (.xlsx and .xls).
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public bool Visible { get; set; }

        // No Excel process runs here to end; each workbook gives back its file at Close.
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string path)
        {
            return new Workbook(path);
        }
    }

    public class Workbook
    {
        private readonly FileStream stream;

        // Looked up by name as Excel does, case aside; a missing name throws KeyNotFoundException.
        public Dictionary<string, Worksheet> Sheets { get; } = new Dictionary<string, Worksheet>(StringComparer.OrdinalIgnoreCase);

        public Workbook(string path)
        {
            // The file stays open, as in Excel, until Close.
            stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream, new ExcelReaderConfiguration { LeaveOpen = true }))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = reader.GetValue(i);
                        rows.Add(row);
                    }
                    Sheets[reader.Name] = new Worksheet(rows);
                } while (reader.NextResult());
            }
        }

        public void Close(bool saveChanges, string filename, bool routeWorkbook)
        {
            stream.Dispose();
        }
    }

    public class Worksheet
    {
        public Worksheet(List<object[]> rows)
        {
            Cells = new Cells(rows);
        }

        // Cells[row, "A"]: row from 1, column by its letters.
        public Cells Cells { get; }
    }

    public class Cells
    {
        private readonly List<object[]> rows;

        public Cells(List<object[]> rows)
        {
            this.rows = rows;
        }

        public Range this[int row, string column]
        {
            get
            {
                int index = 0;
                foreach (char c in column) index = index * 26 + c - 'A' + 1;
                object[] cells = row <= rows.Count ? rows[row - 1] : new object[0];
                return new Range(index <= cells.Length ? cells[index - 1] : null);
            }
        }
    }

    public class Range
    {
        public Range(object value)
        {
            Value = value;
        }

        // As in Excel: a string for a text cell, a double for a number, null for an empty cell.
        public dynamic Value { get; }
    }
}
