/*
 * A pager bar: four flat buttons and a page label sit in one flow panel that does not wrap, and
 * each button calls the matching page method of the subject. RefreshState rewrites the label and
 * which buttons are enabled; it runs on construction, on each Subject change and on every
 * PageIndexChanged the subject raises.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Client.Pattern;

namespace Talrevan.Client.UI.Controls
{
	/// <summary>
	/// First, previous, next and last buttons over a PageableSubject, with the page shown as x/y.
	/// </summary>
	public class RecordNavCtrl : UserControl
	{
		/// <summary>
		/// What the buttons move through.
		/// </summary>
		public enum NavigationTypeEnum
		{
			PageNav
		}

		private PageableSubject subject = null;
		private NavigationTypeEnum navigationType = NavigationTypeEnum.PageNav;
		private Button btnFirst = new Button();
		private Button btnPrev = new Button();
		private Label lblPage = new Label();
		private Button btnNext = new Button();
		private Button btnLast = new Button();

		public RecordNavCtrl()
		{
			Button[] buttons = new Button[] { btnFirst, btnPrev, btnNext, btnLast };
			string[] texts = new string[] { "|<", "<", ">", ">|" };
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Text = texts[i];
				buttons[i].Size = new Size(32, 24);
				buttons[i].Margin = new Padding(0);
				buttons[i].FlatStyle = FlatStyle.Flat;
			}
			btnFirst.Click += new EventHandler(btnFirst_Click);
			btnPrev.Click += new EventHandler(btnPrev_Click);
			btnNext.Click += new EventHandler(btnNext_Click);
			btnLast.Click += new EventHandler(btnLast_Click);
			lblPage.TextAlign = ContentAlignment.MiddleCenter;
			lblPage.Size = new Size(80, 24);
			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.Dock = DockStyle.Fill;
			panel.WrapContents = false;
			panel.Controls.AddRange(new Control[] { btnFirst, btnPrev, lblPage, btnNext, btnLast });
			this.Controls.Add(panel);
			this.Size = new Size(224, 24);
			// With no subject yet, this shows 0/0 and disables every button.
			RefreshState(this, EventArgs.Empty);
		}

		/// <summary>
		/// The subject moved; null leaves the buttons disabled.
		/// </summary>
		public PageableSubject Subject
		{
			get { return subject; }
			set
			{
				// The old subject is unhooked first so it no longer refreshes this control;
				// removing a new delegate works because delegates for the same method and target
				// compare equal.
				if (subject != null)
					subject.PageIndexChanged -= new EventHandler(RefreshState);
				subject = value;
				if (subject != null)
					subject.PageIndexChanged += new EventHandler(RefreshState);
				RefreshState(this, EventArgs.Empty);
			}
		}

		public NavigationTypeEnum NavigationType
		{
			get { return navigationType; }
			set { navigationType = value; }
		}

		/// <summary>
		/// Shows the current page as x/y and enables the buttons that can move.
		/// </summary>
		private void RefreshState(object sender, EventArgs e)
		{
			// A subject with no pages counts as not loaded. Example: CurrentPageIndex 0 with
			// PageCounter 5 shows 1/5, and with IsFirstPage true it disables first and previous
			// while next and last stay enabled.
			bool loaded = subject != null && subject.PageCounter > 0;
			lblPage.Text = loaded ? string.Format("{0}/{1}", subject.CurrentPageIndex + 1, subject.PageCounter) : "0/0";
			btnFirst.Enabled = btnPrev.Enabled = loaded && !subject.IsFirstPage;
			btnNext.Enabled = btnLast.Enabled = loaded && !subject.IsLastPage;
		}

		/// <summary>
		/// A click reaches these handlers only while the button is enabled, which RefreshState
		/// allows only with a subject that has pages.
		/// </summary>
		private void btnFirst_Click(object sender, EventArgs e)
		{
			subject.GetFirstPage();
		}

		private void btnPrev_Click(object sender, EventArgs e)
		{
			subject.GetPrevPage();
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			subject.GetNextPage();
		}

		private void btnLast_Click(object sender, EventArgs e)
		{
			subject.GetLastPage();
		}
	}
}
