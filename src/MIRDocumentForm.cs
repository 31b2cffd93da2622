using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Highlighter
{
    /// <summary>
    /// Chooses an MIR document and writes its items as CSV lines into a temporary file.
    /// </summary>
    public partial class MIRDocumentForm : Form
    {
        private string _tempCSVFile;

        /// <summary>
        /// Constructor
        /// </summary>
        public MIRDocumentForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The temporary CSV file written from the chosen document.
        /// </summary>
        public string TempCSVFile
        {
            get { return _tempCSVFile; }
        }

        /// <summary>
        /// Writes the items of an MIR document into a new temporary file: a header line of the
        /// field names, then one line per item, with no line ending after the last. Throws when the document cannot be read as XML.
        /// </summary>
        internal static string WriteTempCSVFile(string documentName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(documentName);
            List<string> columns = new List<string>();
            // The first pass collects every element name from any item, in first-seen order, so
            // items need not share the same fields.
            foreach (XmlNode item in doc.DocumentElement.ChildNodes)
            {
                foreach (XmlNode field in item.ChildNodes)
                {
                    if (field is XmlElement && !columns.Contains(field.Name))
                    {
                        columns.Add(field.Name);
                    }
                }
            }
            List<string> lines = new List<string>();
            lines.Add(String.Join(",", columns.ToArray()));
            foreach (XmlNode item in doc.DocumentElement.ChildNodes)
            {
                if (!(item is XmlElement))
                {
                    continue;
                }
                string[] values = new string[columns.Count];
                foreach (XmlNode field in item.ChildNodes)
                {
                    if (field is XmlElement)
                    {
                        // A field an item lacks stays null and joins as an empty value. A repeated
                        // field name keeps its last value. Items (a=1, b=x,y) and (b=2, c=3) give
                        // "a,b,c", then "1,\"x,y\"," and ",2,3".
                        values[columns.IndexOf(field.Name)] = csvValue(field.InnerText);
                    }
                }
                lines.Add(String.Join(",", values));
            }
            // GetTempFileName creates the file. MainForm deletes it when the next file opens or on
            // exit.
            string tempFile = Path.GetTempFileName();
            System.IO.File.WriteAllText(tempFile, String.Join(Environment.NewLine, lines.ToArray()));
            return tempFile;
        }

        private static string csvValue(string value)
        {
            // Line breaks become spaces so each item stays on one CSV line. A value holding a
            // comma or quote is wrapped in quotes with its quotes doubled: He said "hi" becomes
            // "He said ""hi""".
            value = value.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
            if (value.IndexOf(',') >= 0 || value.IndexOf('"') >= 0)
            {
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }
            return value;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxDocument.Text = openFileDialog1.FileName;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!System.IO.File.Exists(textBoxDocument.Text))
            {
                MessageBox.Show("File not found: " + textBoxDocument.Text, "ERROR");
                return;
            }
            try
            {
                _tempCSVFile = WriteTempCSVFile(textBoxDocument.Text);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Not an MIR document: " + exc.Message, "ERROR");
                return;
            }
            // OK is returned only after the file is written. A missing file or unreadable XML
            // keeps the dialog open.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
