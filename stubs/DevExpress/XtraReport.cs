// Stand-in for the DevExpress XtraReports renderer, which is not served here: only the members
// GetDocumentPrint calls. A template (.repx) is read as XML for its Name and the items of its
// Parameters element; CreateDocument lays the title and every table of the DataSource out as text lines,
// and ExportToPdf writes those pages as a plain PDF.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name;
        public object Value;
    }

    public class ParameterCollection : List<Parameter>
    {
        public Parameter this[string name] => this.FirstOrDefault(p => p.Name == name);
    }
}

namespace DevExpress.XtraReports.UI
{
    using DevExpress.XtraReports.Parameters;

    public class XtraReport
    {
        const int LinesPerPage = 60;
        string title = string.Empty;

        public object DataSource { get; set; }
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        /// <summary>Each page is the list of its text lines.</summary>
        public List<List<string>> Pages { get; } = new List<List<string>>();

        /// <summary>
        /// loadState is ignored here, and only the root Name and the Name of each item under
        /// Parameters are read, with every Value left null; the library's FromFile restores the
        /// whole saved report layout.
        /// </summary>
        public static XtraReport FromFile(string path, bool loadState)
        {
            XElement root = XDocument.Load(path).Root;
            XtraReport report = new XtraReport { title = (string)root.Attribute("Name") ?? Path.GetFileNameWithoutExtension(path) };
            foreach (XElement p in root.Elements("Parameters").Elements())
            {
                report.Parameters.Add(new Parameter { Name = (string)p.Attribute("Name") });
            }
            return report;
        }

        public void BeginUpdate() { }

        public void EndUpdate() { }

        public void CreateDocument()
        {
            List<string> lines = new List<string> { title };
            lines.AddRange(Parameters.Where(p => p.Value != null).Select(p => p.Name + ": " + p.Value));
            if (DataSource is DataSet ds)
            {
                foreach (DataTable table in ds.Tables)
                {
                    lines.Add(string.Empty);
                    lines.Add(table.TableName);
                    foreach (DataRow row in table.Rows)
                    {
                        lines.AddRange(table.Columns.Cast<DataColumn>().Select(c => "  " + c.ColumnName + ": " + row[c]));
                        lines.Add(string.Empty);
                    }
                }
            }
            Pages.Clear();
            for (int i = 0; i < lines.Count; i += LinesPerPage)
            {
                Pages.Add(lines.Skip(i).Take(LinesPerPage).ToList());
            }
        }

        /// <summary>
        /// Unlike the library, which renders the report's designed layout, this writes each page
        /// only as its plain text lines in one Helvetica font, one PDF page per page of up to 60
        /// lines.
        /// </summary>
        public void ExportToPdf(string path)
        {
            List<string> objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            List<string> kids = new List<string>();
            foreach (List<string> page in Pages.DefaultIfEmpty(new List<string>()))
            {
                StringBuilder text = new StringBuilder("BT /F1 10 Tf 40 800 Td 12 TL");
                foreach (string line in page)
                {
                    text.Append(" (" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", " ").Replace("\n", " ") + ") '");
                }
                text.Append(" ET");
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count) + " 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";

            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append(o.ToString("D10") + " 00000 n \n"));
            pdf.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
        }
    }
}
