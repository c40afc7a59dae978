/*
 * Copies rows from an Excel worksheet into a SQLite table named clients. Excel opens a workbook
 * through Office interop, and ReadRow turns one sheet row into a OneRow, or null when column A is
 * empty. Connect opens the database file in its constructor and reuses one command for dropping,
 * creating and inserting. insertRow only runs INSERT, so the table has to exist first, for example
 * through CreateTable. Excel.close closes the workbook and quits the Excel instance.
 */
using System.Data.SQLite;

namespace Adatbeolvaso
{
    class Connect
    {
        string query;
        /// <summary>
        /// One command is shared by every method, and each method overwrites its CommandText, so
        /// calls on one Connect must not overlap.
        /// </summary>
        private SQLiteCommand command;
        /// <summary>
        /// Built when the object is created, so Form1.initialPath must already be set; with
        /// initialPath C:\data this gives "URI=file:C:\data\routeregister.db".
        /// </summary>
        private readonly string connString = "URI=file:" + System.IO.Path.Combine(Form1.initialPath, "routeregister.db");
        private SQLiteConnection conn = null;

        public Connect()
        {
            conn = new SQLiteConnection(connString);
            command = new SQLiteCommand(conn);

            // The connection is opened once here and stays open for all later calls on this
            // object.
            conn.Open();
        }

        public void DropTable()
        {
            // Deletes the table and every stored row, so DropTable followed by CreateTable leaves
            // an empty table.
            command.CommandText = "DROP TABLE IF EXISTS clients;";
            command.ExecuteNonQuery();
        }

        public void CreateTable()
        {
            // client and city are NOT NULL, but insertRow passes "" for a missing city, so that
            // constraint does not reject such rows. The integer columns get text from insertRow,
            // and SQLite's integer affinity stores numeric text such as "1051" as an integer.
            command.CommandText = "CREATE TABLE IF NOT EXISTS clients(" +
                "client text not null," +
                "clientnumber text  ," +
                "type text," +
                "factorynumber text," +
                "zipcode integer," +
                "city text not null," +
                "address text," +
                "exist integer," +
                "maintenanceperyear integer," +
                "field text);";
            command.ExecuteNonQuery();
        }

        public void insertRow(OneRow value)
        {
            // Rows with an empty identifier cell in column B are skipped without any error.
            if (value.AtmAzonosito != null)
            {
                // Clearing is needed because the command is reused; without it, parameters from
                // the previous insert would stay attached.
                command.Parameters.Clear();
                command.CommandText = "INSERT INTO clients(" +
                    "client," +
                    "clientnumber," +
                    "type," +
                    "factorynumber," +
                    "zipcode," +
                    "city," +
                    "address," +
                    "exist," +
                    "maintenanceperyear," +
                    "field " +
                    ") VALUES (" +
                    "@client," +
                    "@clientnumber," +
                    "@type," +
                    "@factorynumber," +
                    "@zipcode," +
                    "@city," +
                    "@address," +
                    "@exist," +
                    "@maintenanceperyear," +
                    "@field);";
                // The client cannot be null because ReadRow returns null for that row.
                command.Parameters.AddWithValue("@client", CleanString(value.Ugyfel));
                command.Parameters.AddWithValue("@clientnumber", value.AtmAzonosito);
                command.Parameters.AddWithValue("@type", value.AtmTipus ?? "");
                command.Parameters.AddWithValue("@factorynumber", value.AtmGyariSzama ?? "");
                // Numbers are sent as text, so a 0 from ConvertToInt, for a missing or unreadable
                // cell, is stored as 0.
                command.Parameters.AddWithValue("@zipcode", value.Iranyitoszam.ToString());
                command.Parameters.AddWithValue("@city", value.Telepules ?? "");
                // The ?? is required because CleanString dereferences its argument and would throw
                // on null.
                command.Parameters.AddWithValue("@address", CleanString(value.Cim ?? ""));
                command.Parameters.AddWithValue("@exist", value.Check.ToString());
                command.Parameters.AddWithValue("@maintenanceperyear", value.KarbEv.ToString());
                command.Parameters.AddWithValue("@field", value.Technikus ?? "");
                command.ExecuteNonQuery();
            }
            
        }

        /// <summary>
        /// Replaces single and double quotes with underscores, for example a'b"c becomes a_b_c. A
        /// null argument throws.
        /// </summary>
        public string CleanString(string value) 
        {
            value = value.Replace("\'", "_");
            value = value.Replace("\"", "_");
            return value;

        }
    }

    /// <summary>
    /// Plain holder for one sheet row; the int fields hold 0 when the cell was empty or not a whole
    /// number.
    /// </summary>
    class OneRow
    {
        private string ugyfel;
        private string atmAzonosito;
        private string atmTipus;
        private string atmGyariSzama;
        private int iranyitoszam;
        private string telepules;
        private string cim;
        private int check;
        private int karbEv;
        private string technikus;

        public OneRow(string ugyfel, string atmAzonosito, string atmTipus, string atmGyariSzama, int iranyitoszam, string telepules, string cim, int check, int karbEv, string technikus)
        {
            this.ugyfel = ugyfel;
            this.atmAzonosito = atmAzonosito;
            this.atmTipus = atmTipus;
            this.atmGyariSzama = atmGyariSzama;
            this.iranyitoszam = iranyitoszam;
            this.telepules = telepules;
            this.cim = cim;
            this.check = check;
            this.karbEv = karbEv;
            this.technikus = technikus;
        }

        public string Ugyfel { get => ugyfel; set => ugyfel = value; }
        public string AtmAzonosito { get => atmAzonosito; set => atmAzonosito = value; }
        public string AtmTipus { get => atmTipus; set => atmTipus = value; }
        public string AtmGyariSzama { get => atmGyariSzama; set => atmGyariSzama = value; }
        public int Iranyitoszam { get => iranyitoszam; set => iranyitoszam = value; }
        public string Telepules { get => telepules; set => telepules = value; }
        public string Cim { get => cim; set => cim = value; }
        public int Check { get => check; set => check = value; }
        public int KarbEv { get => karbEv; set => karbEv = value; }
        public string Technikus { get => technikus; set => technikus = value; }
    }

    class Excel
    {
        /// <summary>
        /// Creating this field starts an Excel application as soon as an Excel object is
        /// constructed; close quits it.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
        private Microsoft.Office.Interop.Excel.Workbook workbook;
        private Microsoft.Office.Interop.Excel.Worksheet worksheet;

        public Excel(string path, string sheet)
        {
            this.workbook = excel.Workbooks.Open(path);
            // The sheet is looked up by its name.
            this.worksheet = workbook.Sheets[sheet];
            excel.Visible = false;
        }

        public OneRow ReadRow(int rowNumber)
        {

            // Columns A, G, H and L are assigned straight to string, while B, C and D go through
            // ToString, so the former expect text cells.
            string ugyfel=worksheet.Cells[rowNumber, "A"].Value;
            // A null here tells the caller the row has no client, which can serve as the end of
            // the data.
            if (ugyfel==null) return null;
            string atmAzonosito=worksheet.Cells[rowNumber, "B"].Value?.ToString();
            string atmTipus=worksheet.Cells[rowNumber, "C"].Value?.ToString();
            string atmGyariSzama=worksheet.Cells[rowNumber, "D"].Value?.ToString();
            // An empty postcode or active-flag cell, or text that int.Parse rejects, makes
            // ConvertToInt return 0, so 0 stands for both a missing value and a real zero.
            int iranyitoszam = ConvertToInt(worksheet.Cells[rowNumber, "F"].Value?.ToString());
            string telepules=worksheet.Cells[rowNumber, "G"].Value;
            string cim=worksheet.Cells[rowNumber, "H"].Value;
            int check = ConvertToInt(worksheet.Cells[rowNumber, "I"].Value?.ToString());
            // An empty J cell becomes "" so that ToString can be called, and ConvertToInt("") then
            // yields 0.
            object karEvObject = worksheet.Cells[rowNumber, "J"].Value;
            if (karEvObject==null) karEvObject="";
            int karbEv = ConvertToInt(karEvObject.ToString());
            string technikus=worksheet.Cells[rowNumber, "L"].Value;

            return new OneRow(ugyfel, atmAzonosito, atmTipus, atmGyariSzama, iranyitoszam, telepules, cim, check, karbEv, technikus );
        }

        public void close(string path)
        {
            // Closes without saving any changes to the workbook.
            this.workbook.Close(false, path, false);
            this.excel.Quit();
        }

        public int ConvertToInt(string value)
        {
            try
            {
                // Numeric cells arrive as doubles, so 1051 gives "1051" and parses, but 12.5 gives
                // "12.5", which int.Parse rejects, so the method returns 0. Null and "" also
                // return 0.
                return int.Parse(value);
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
    }
}
