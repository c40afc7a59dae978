using System;
using System.Windows.Forms;

namespace Adatbeolvaso
{
    public partial class Form1 : Form
    {
        public static string initialPath = Application.StartupPath;

        public Form1()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = initialPath;
            openFileDialog.Filter = "Excel files|*.xlsx;*.xls";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                label1.Text = Import(openFileDialog.FileName, textBox1.Text) + " rows read";
            }
        }

        /// <summary>
        /// Replaces the clients table with the sheet's rows, from row 2 (row 1 holds the headings)
        /// to the first empty client cell; returns how many sheet rows were read.
        /// </summary>
        public int Import(string path, string sheet)
        {
            Excel excel = new Excel(path, sheet);
            Connect connect = new Connect();
            connect.DropTable();
            connect.CreateTable();
            int rowNumber = 2;
            OneRow oneRow;
            while ((oneRow = excel.ReadRow(rowNumber)) != null)
            {
                connect.insertRow(oneRow);
                rowNumber++;
            }
            excel.close(path);
            return rowNumber - 2;
        }
    }
}
