/*
 * Two rows each pair a path box with a browse button, one for the input file and one for the
 * output file. Process reads every line, keeps the first copy of each line in its original order,
 * writes the result and returns how many lines it dropped. The click handler shows that count, or
 * the message of any exception from the file calls.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
	/// <summary>
	/// 文件去重: writes the lines of a text file, each once and in order, to another file.
	/// </summary>
	public class FileUniqueRowProcessDialog : Form
	{
		protected TextBox txtInputFile = new TextBox();
		protected TextBox txtOutputFile = new TextBox();

		public FileUniqueRowProcessDialog()
		{
			this.Text = "文件去重";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = this.MinimizeBox = false;
			this.ClientSize = new Size(420, 110);
			// The two rows start at y 14 and 44, 30 px apart.
			AddFileRow("源文件:", txtInputFile, 14, new EventHandler(browseInput_Click));
			AddFileRow("输出文件:", txtOutputFile, 44, new EventHandler(browseOutput_Click));
			Button process = new Button();
			process.Text = "处理";
			process.SetBounds(252, 76, 75, 25);
			process.Click += new EventHandler(process_Click);
			Button close = new Button();
			close.Text = "关闭";
			close.SetBounds(333, 76, 75, 25);
			close.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { process, close });
			this.CancelButton = close;
		}

		/// <summary>
		/// The label sits 2 px below the box and the button 2 px above it and 4 px taller, so all
		/// three line up on one row.
		/// </summary>
		private void AddFileRow(string text, TextBox box, int y, EventHandler browse)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(12, y + 2, 70, 20);
			box.SetBounds(84, y, 248, 20);
			Button button = new Button();
			button.Text = "浏览...";
			button.SetBounds(338, y - 2, 70, 24);
			button.Click += browse;
			this.Controls.AddRange(new Control[] { label, box, button });
		}

		private void browseInput_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "文本文件 (*.txt)|*.txt|所有文件 (*.*)|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					txtInputFile.Text = dialog.FileName;
					// An output path is suggested only while the output box is empty; for example,
					// C:\data\list.txt gives C:\data\list_unique.txt. A later input choice does
					// not overwrite an output path that was already chosen.
					if (txtOutputFile.Text.Length == 0)
						txtOutputFile.Text = Path.Combine(Path.GetDirectoryName(dialog.FileName), Path.GetFileNameWithoutExtension(dialog.FileName) + "_unique" + Path.GetExtension(dialog.FileName));
				}
			}
		}

		private void browseOutput_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "文本文件 (*.txt)|*.txt|所有文件 (*.*)|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
					txtOutputFile.Text = dialog.FileName;
			}
		}

		private void process_Click(object sender, EventArgs e)
		{
			try
			{
				// Empty or missing paths make the file calls throw, and the catch below shows that
				// message instead of the count.
				int dropped = Process(txtInputFile.Text, txtOutputFile.Text);
				MessageBox.Show(this, "处理完成，去除重复行 " + dropped + " 行。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Writes each line of the input once, in the order first met; returns how many were
		/// dropped.
		/// </summary>
		public int Process(string inputFile, string outputFile)
		{
			// Lines are read and written in the system's default ANSI code page, so the output
			// uses the same encoding as the input.
			string[] lines = File.ReadAllLines(inputFile, Encoding.Default);
			Hashtable seen = new Hashtable();
			ArrayList unique = new ArrayList();
			// Lines match only if they are exactly equal, with case and spaces counted. For a, b,
			// a, c, b the output is a, b, c and the method returns 5 - 3 = 2.
			foreach (string line in lines)
				if (!seen.ContainsKey(line))
				{
					// Only the key matters here; the stored value is just a placeholder.
					seen[line] = null;
					unique.Add(line);
				}
			// The input is fully read before this write, so the output may name the input file
			// itself.
			File.WriteAllLines(outputFile, (string[])unique.ToArray(typeof(string)), Encoding.Default);
			return lines.Length - unique.Count;
		}
	}
}
