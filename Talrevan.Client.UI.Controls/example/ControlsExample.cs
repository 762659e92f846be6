/*
 * Shows a form with a SmartListView of four typed columns that fills the space above a
 * PictureBoxGradient docked at the bottom. The gradient's setup opens with BeginInit in the
 * constructor and closes with EndInit once the form is shown, and then the gradient starts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Client.UI.Controls.ListView;
using Talrevan.Client.UI.Controls.Miscellaneous;

namespace Talrevan.Client.UI.Controls.Example
{
	/// <summary>
	/// A SmartListView of typed columns that sorts on a header click, over a PictureBoxGradient
	/// whose bar moves.
	/// </summary>
	public class ControlsExample : Form
	{
		private SmartListView listView = new SmartListView();
		private PictureBoxGradient gradient = new PictureBoxGradient();

		public ControlsExample()
		{
			this.Text = "Talrevan UI Controls";
			this.ClientSize = new Size(420, 300);
			string[] names = new string[] { "企业名称", "员工数", "注册资本(万元)", "成立日期" };
			Type[] types = new Type[] { typeof(string), typeof(int), typeof(double), typeof(DateTime) };
			// names and types are matched by index, so both arrays must keep the same length and
			// order.
			for (int i = 0; i < names.Length; i++)
			{
				SmartListViewColumnHeader header = SmartListView.GetSmartListViewColumnHeader(types[i]);
				header.Text = names[i];
				header.Width = 100;
				listView.Columns.Add(header);
			}
			// Each item gives one text per column, in column order.
			listView.Items.Add(new ListViewItem(new string[] { "Beta Trading", "120", "500.5", "2003-05-01" }));
			listView.Items.Add(new ListViewItem(new string[] { "alpha Packaging", "8", "50", "2005-11-20" }));
			listView.Items.Add(new ListViewItem(new string[] { "Gamma Electronics", "1500", "12000", "1998-02-14" }));
			listView.Items.Add(new ListViewItem(new string[] { "delta Textiles", "45", "300.25", "2001-07-30" }));
			listView.Dock = DockStyle.Fill;

			Bitmap image = new Bitmap(420, 40);
			using (Graphics g = Graphics.FromImage(image))
				g.Clear(Color.SteelBlue);
			gradient.BeginInit();
			gradient.Image = image;
			gradient.GradientSizeInProcent = 30;
			gradient.GradientHeight = 6;
			gradient.Step = 8;
			gradient.Speed = 40;
			gradient.Dock = DockStyle.Bottom;
			// The Fill list is added before the Bottom gradient, so docking lays out the gradient
			// first and the list takes the space left above it.
			this.Controls.Add(listView);
			this.Controls.Add(gradient);
			this.Shown += new EventHandler(ControlsExample_Shown);
		}

		private void ControlsExample_Shown(object sender, EventArgs e)
		{
			gradient.EndInit();
			gradient.Start();
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new ControlsExample());
		}
	}
}
