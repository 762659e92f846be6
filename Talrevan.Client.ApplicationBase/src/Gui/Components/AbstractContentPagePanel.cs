/*
 * Fills an HTML template with the first row of the panel's data, strips it to plain text for a
 * read-only rich text box, and prints or previews that text across pages. LoadData builds the text
 * once, and the print events read whatever the box holds when printing begins. The printLines and
 * printLine fields carry the position from one page to the next.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

using Talrevan.Client.Core.AddIns;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	/// <summary>
	/// The record as a page: the HTML template m_htmlPage (beside the assembly) with each
	/// &lt;%=Field%&gt; replaced by the record's value, shown as text, printed and previewed. Its
	/// context menu is the AddIn tree's menuPath.
	/// </summary>
	public abstract class AbstractContentPagePanel : AbstractPagePanel
	{
		protected string m_htmlPage = string.Empty;
		protected string menuPath = string.Empty;
		protected RichTextBox m_view = new RichTextBox();
		private string[] printLines;
		private int printLine;

		public AbstractContentPagePanel()
		{
			m_view.ReadOnly = true;
			m_view.BackColor = Color.White;
			m_view.Dock = DockStyle.Fill;
			m_view.ContextMenuStrip = new ContextMenuStrip();
			m_view.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ContextMenu_Opening);
			this.Controls.Add(m_view);
		}

		/// <summary>
		/// The record, a data set whose first table's first row fills the template.
		/// </summary>
		public abstract DataSet GetData();

		public override void LoadData(Guid id)
		{
			base.LoadData(id);
			string html = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(AbstractContentPagePanel).Assembly.Location), m_htmlPage));
			DataTable table = GetData().Tables[0];
			// With no rows, every marker becomes empty. Values are HTML-encoded so that a value
			// holding "<" survives the tag removal in Text and is decoded back afterwards.
			foreach (DataColumn column in table.Columns)
				html = html.Replace("<%=" + column.ColumnName + "%>", table.Rows.Count == 0 ? string.Empty : HttpUtility.HtmlEncode(table.Rows[0][column].ToString()));
			m_view.Text = Text(html);
		}

		/// <summary>
		/// The page as text: rows and breaks become lines, tags go, entities are decoded.
		/// </summary>
		protected static string Text(string html)
		{
			// The title and raw line breaks are dropped first, so only the tags below create
			// lines. Singleline lets a title span several lines.
			string text = Regex.Replace(html, @"<title>.*?</title>|[\r\n]", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			text = Regex.Replace(text, @"<(br|/tr|/p|/h\d|/div)\s*/?>", "\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"</td>", "  ", RegexOptions.IgnoreCase);
			// Tags are removed before decoding, so an encoded "&lt;" in a value stays text rather
			// than being taken for a tag.
			text = HttpUtility.HtmlDecode(Regex.Replace(text, @"<[^>]*>", string.Empty));
			// Collapses blank runs, e.g. "a\n \n\nb" becomes "a\nb".
			return Regex.Replace(text, @"\n\s*\n+", "\n").Trim();
		}

		protected PrintDocument CreatePrintDocument()
		{
			PrintDocument document = new PrintDocument();
			// Resetting on BeginPrint means each print or preview run starts at line one and uses
			// the current text.
			document.BeginPrint += delegate(object sender, PrintEventArgs e) {
				printLines = m_view.Text.Split('\n');
				printLine = 0;
			};
			document.PrintPage += new PrintPageEventHandler(document_PrintPage);
			return document;
		}

		private void document_PrintPage(object sender, PrintPageEventArgs e)
		{
			float y = e.MarginBounds.Top;
			float lineHeight = m_view.Font.GetHeight(e.Graphics) + 4;
			// A line is drawn only if it fits above the bottom margin. With margins 100 to 1000
			// and a step of 20, lines sit at 100 through 960, giving 44 per page.
			while (printLine < printLines.Length && y + lineHeight < e.MarginBounds.Bottom)
			{
				e.Graphics.DrawString(printLines[printLine++], m_view.Font, Brushes.Black, e.MarginBounds.Left, y);
				y += lineHeight;
			}
			e.HasMorePages = printLine < printLines.Length;
		}

		public void Print()
		{
			CreatePrintDocument().Print();
		}

		public void PrintPreview()
		{
			using (PrintPreviewDialog preview = new PrintPreviewDialog())
			{
				preview.Document = CreatePrintDocument();
				preview.ShowDialog(this.FindForm());
			}
		}

		private void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ContextMenuStrip menu = (ContextMenuStrip)sender;
			// Rebuilt on every opening, so the items always get the current m_entityId.
			menu.Items.Clear();
			foreach (ToolStripItem item in AddInTreeSingleton.AddInTree.GetTreeNode(menuPath).BuildChildItems(this, m_entityId))
				menu.Items.Add(item);
			e.Cancel = false;
		}
	}
}
