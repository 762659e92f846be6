/*
 * Exercises three UI controls on their own: SmartListView sorting through simulated header clicks,
 * the PictureBoxGradient animation on a shown form, and the RecordNavCtrl buttons paging a
 * TableSubject. Each test builds its control directly and reads results back from control text and
 * state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

using Talrevan.Client.UI.Controls;
using Talrevan.Client.UI.Controls.ListView;
using Talrevan.Client.UI.Controls.Miscellaneous;

namespace Talrevan.Tests
{
	public class ControlsTests
	{
		/// <summary>
		/// Exposes the protected column-click handler and reads a column back as space-joined text.
		/// </summary>
		class ClickableListView : SmartListView
		{
			public void ClickHeader(int column)
			{
				OnColumnClick(new ColumnClickEventArgs(column));
			}

			public string Column(int column)
			{
				string texts = "";
				foreach (ListViewItem item in Items)
					texts += item.SubItems[column].Text + " ";
				// Trim drops the trailing space, and an empty list gives "".
				return texts.Trim();
			}
		}

		[Fact]
		public void HeaderClicksSortEachTypeOfColumn()
		{
			ClickableListView list = new ClickableListView();
			// The list sorts once it has a window, as it has on a form.
			list.CreateControl();
			Type[] types = new Type[] { typeof(string), typeof(int), typeof(double), typeof(DateTime) };
			foreach (Type type in types)
				list.Columns.Add(SmartListView.GetSmartListViewColumnHeader(type));
			list.Items.Add(new ListViewItem(new string[] { "beta", "10", "2.5", "2006-03-01" }));
			list.Items.Add(new ListViewItem(new string[] { "Alpha", "9", "10.25", "2005-12-31" }));
			list.Items.Add(new ListViewItem(new string[] { "gamma", "100", "-1", "2006-01-15" }));

			list.ClickHeader(0);
			// On its first click, text sorts ignoring case, so "Alpha" comes before "beta".
			Assert.Equal("Alpha beta gamma", list.Column(0));
			list.ClickHeader(1);
			// Integers compare as numbers, giving 100 10 9. Text order would put "10" before
			// "100".
			Assert.Equal("100 10 9", list.Column(1));
			list.ClickHeader(2);
			// Doubles sort by value, so -1 comes first and 10.25 comes after 2.5.
			Assert.Equal("-1 2.5 10.25", list.Column(2));
			list.ClickHeader(3);
			// Dates come out newest first.
			Assert.Equal("2006-03-01 2006-01-15 2005-12-31", list.Column(3));
			// A bool column has no header type, so the factory throws.
			Assert.Throws<NotImplementedException>(() => SmartListView.GetSmartListViewColumnHeader(typeof(bool)));
		}

		[Fact]
		public void TheGradientBarDrawsAndMovesWithItsDefaults()
		{
			Form form = new Form();
			PictureBoxGradient gradient = new PictureBoxGradient();
			// Initialization stays open while the image is set, and EndInit runs only after the
			// form is shown.
			gradient.BeginInit();
			gradient.Image = new Bitmap(200, 20);
			form.Controls.Add(gradient);
			form.Show();
			try
			{
				gradient.EndInit();
				gradient.Reset();
				Assert.Equal(100, gradient.Position);
				gradient.Start();
				DateTime end = DateTime.Now.AddSeconds(5);
				// DoEvents handles queued messages while waiting. The loop gives up after 5 s if
				// the position never leaves 100.
				while (gradient.Position == 100 && DateTime.Now < end)
					Application.DoEvents();
				gradient.Stop();
				Assert.NotEqual(100, gradient.Position);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void RecordNavigatorMovesItsSubject()
		{
			// 5 rows at 2 per page give 3 pages.
			TableSubject subject = new TableSubject(5, 2);
			subject.GetFirstPage();
			RecordNavCtrl navigator = new RecordNavCtrl();
			navigator.Subject = subject;
			Control bar = navigator.Controls[0];
			// The bar's third control shows page/total. The first button is disabled on the first
			// page.
			Assert.Equal("1/3", bar.Controls[2].Text);
			Assert.False(bar.Controls[0].Enabled);

			((Button)bar.Controls[3]).PerformClick();
			Assert.Equal(1, subject.CurrentPageIndex);
			Assert.Equal("2/3", bar.Controls[2].Text);
			((Button)bar.Controls[4]).PerformClick();
			Assert.Equal(2, subject.CurrentPageIndex);
			Assert.False(bar.Controls[4].Enabled);
			((Button)bar.Controls[1]).PerformClick();
			((Button)bar.Controls[0]).PerformClick();
			// Previous and then first lead back to page 1 of 3.
			Assert.Equal("1/3", bar.Controls[2].Text);
		}
	}
}
