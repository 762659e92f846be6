using System;
using System.Windows.Forms;
using Talrevan.Client.Pattern ;
using System.Data ;
using Talrevan.Client.UI.Controls;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	public abstract class AbstractObserverCustomizeListView : AbstractCustomizeListView, IObserver
	{
		protected PageableSubject m_subject;
		
		public AbstractObserverCustomizeListView()
		{
			this.SelectedIndexChanged += new EventHandler (AbstractCustomizeListView_SelectedIndexChanged);
		}
		#region IObserver Members

		public ISubject Subject
		{
			set
			{
				// The value must not be null, because the handlers are attached to it straight
				// away.
				m_subject = (PageableSubject) value;

				m_subject.PageIndexChanged += new EventHandler (subject_PageIndexChanged);
				m_subject.PositionChanged += new EventHandler (m_subject_PositionChanged);
			}
			get
			{
				return m_subject;
			}
		}
		#endregion

		private void AbstractCustomizeListView_SelectedIndexChanged (object sender, EventArgs e)
		{
			try
			{
			//List中选中项发生变化时，Subject.m_currentRecordIndex随之发生变化
				int i = m_subject.FindItemIndex ((DataRowView) SelectedItems [0].Tag);
				// Turns a row's position on the page into an overall record index, e.g. page 2
				// with PageSize 20 and row 5 gives 45. The catch covers the moment when no item is
				// selected; a row that is not in the current view moves nothing.
				if (i >= 0)
					m_subject.CurrentRecordIndex = m_subject.CurrentPageIndex * m_subject.PageSize + i;
			}
			catch
			{}
		}
		private void subject_PageIndexChanged (object sender, EventArgs e)
		{
			// A negative page is clamped to 0 before the offset of its first record is computed.
			if (m_subject.CurrentPageIndex < 0)
			{
				m_subject.CurrentPageIndex = 0 ;
			}
			int i = m_subject.CurrentPageIndex * m_subject.PageSize;
			
			
			SetItems (m_subject.CurrentView , i); 
		}
		private void m_subject_PositionChanged (object sender, EventArgs e)
		{
			DataRowView rowView ;
            foreach (ListViewItem item in this.Items)
            {
				rowView = (DataRowView) item.Tag ;
				// Compares references, so it only matches the same DataRowView instance.
				if (rowView == m_subject.CurrentItem)
				{
					item.Selected = true ;
					item.EnsureVisible ();
				}

			}
			this.Focus ();
		}

		/// <summary>
		/// Leaves Up and Down to OnKeyDown: under mono the list moves its own selection while the
		/// key is pre-processed, and the subject would then move a second record.
		/// </summary>
		public override bool PreProcessMessage(ref Message msg)
		{
			Keys key = (Keys) msg.WParam.ToInt32 () & Keys.KeyCode;
			if (msg.Msg == 0x0100 && (key == Keys.Up || key == Keys.Down))	// WM_KEYDOWN
				return false;
			return base.PreProcessMessage (ref msg);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			// Up and Down move the subject, not the list. PositionChanged then selects the
			// matching row, even when it is on another page.
			if(e.KeyCode == System.Windows.Forms.Keys.Up)
			{
				m_subject.GetPrevRecord ();
				e.Handled=true;
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Down)
			{
				m_subject.GetNextRecord ();
				e.Handled=true;
			}
		}
	}
}
