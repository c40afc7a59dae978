/*
 * Imports import.xlsx through Form1.Import into a SQLite database in a temporary folder, then
 * reads the clients table back as pipe-joined strings.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Xunit;

namespace Adatbeolvaso.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty temporary
        /// folder.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        // import.xlsx, sheet Atm: row 1 headings, then ATM1, a row with no machine number, ATM2,
        // 3003 (numeric machine number, type, factory number, postcode and flag, no address),
        // a row with an empty client, then ATM4.
        private int Import(string sheet = "Atm")
        {
            // Clients reads routeregister.db from this same folder.
            Form1.initialPath = folder;
            return new Form1().Import(Path.GetFullPath("import.xlsx"), sheet);
        }

        private List<string> Clients()
        {
            List<string> rows = new List<string>();
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + Path.Combine(folder, "routeregister.db")))
            {
                conn.Open();
                SQLiteDataReader reader = new SQLiteCommand("SELECT * FROM clients ORDER BY clientnumber", conn).ExecuteReader();
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    // string.Join writes a null column as nothing, so the 3003 row's missing
                    // address shows as ||.
                    rows.Add(string.Join("|", values));
                }
            }
            return rows;
        }

        [Fact]
        public void ImportWritesTheSheetIntoClients()
        {
            // Four rows are read, because the row with an empty client ends the loop before ATM4.
            Assert.Equal(4, Import());
            Assert.Contains("Bank2|ATM2|Wincor|F3|6720|Szeged|Tisza 3|0|0|Tech3", Clients());
        }

        [Fact]
        public void ImportRules()
        {
            // Importing twice must leave no duplicate rows.
            Import();
            Import();
            // No sheet is named Atms, so this import must throw, and the rows from the earlier
            // imports must remain; the row without a machine number is expected to be absent.
            Assert.ThrowsAny<System.Exception>(() => Import("Atms"));
            Assert.Equal(new[]
            {
                "Bank3|3003|6622|12345|1052|Pecs||1|0|",
                "Bank _One_|ATM1|NCR|F1|1051|Budapest|Fo _utca_ 1|1|4|Tech1",
                "Bank2|ATM2|Wincor|F3|6720|Szeged|Tisza 3|0|0|Tech3",
            }, Clients());
        }
    }
}
