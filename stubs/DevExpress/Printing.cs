// Stand-in for DevExpress.XtraPrinting (no registry serves DevExpress). Not a renderer: a link
// writes its component's rows into its printing system's document, one row a line; the printing
// system exports that document as text and shows it in a plain preview window.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraPrinting
{
    public enum TextExportMode
    {
        Value
    }

    public class XlsExportOptions
    {
        public XlsExportOptions(TextExportMode textExportMode, bool showGridLines, bool useNativeFormat, bool exportHyperlinks, bool rawDataMode)
        {
        }
    }

    /// <summary>
    /// A component that gives its content as lines to print.
    /// </summary>
    public interface IPrintable
    {
        IList<string> GetPrintLines();
    }

    public class PrintingSystem : Component, ISupportInitialize
    {
        public PrintingSystem()
        {
            Document = new List<string>();
        }

        public PrintingSystem(IContainer container)
            : this()
        {
            container.Add(this);
        }

        /// <summary>
        /// The lines of the document the last CreateDocument made.
        /// </summary>
        public IList<string> Document { get; internal set; }

        public void ExportToXls(string filePath, XlsExportOptions options)
        {
            File.WriteAllLines(filePath, Document);
        }

        /// <summary>
        /// A window that shows the document's lines.
        /// </summary>
        public Form ShowPrintPreview()
        {
            var text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9), Lines = new List<string>(Document).ToArray() };
            var preview = new Form { Text = "Print Preview", Size = new Size(640, 480) };
            preview.Controls.Add(text);
            preview.Show();
            return preview;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class PrintableComponentLink : Component
    {
        public PrintableComponentLink()
        {
            ImageCollection = new ImageCollection();
        }

        public PrintableComponentLink(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public IPrintable Component { get; set; }

        public ImageCollection ImageCollection { get; private set; }

        public PrintingSystem PrintingSystem { get; set; }

        public PrintingSystem PrintingSystemBase
        {
            get { return PrintingSystem; }
            set { PrintingSystem = value; }
        }

        /// <summary>
        /// Writes the component's lines into the printing system; without a printing system no
        /// document is made.
        /// </summary>
        public void CreateDocument()
        {
            if (PrintingSystem != null)
            {
                PrintingSystem.Document = Component == null ? new List<string>() : Component.GetPrintLines();
            }
        }
    }
}
