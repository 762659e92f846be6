using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.Pattern;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	/// <summary>
	/// The content of a dialog's tab page, showing one record of a subject.
	/// </summary>
	public class AbstractPagePanel : UserControl
	{
		protected Guid m_entityId = Guid.Empty;
		protected AbstractSubject m_subject = null;

		public AbstractPagePanel()
		{
		}

		/// <summary>
		/// The subject whose record is shown: the companies, unless a panel names its own.
		/// </summary>
		protected virtual AbstractSubject Subject
		{
			get
			{
				if (m_subject == null)
					m_subject = (AbstractSubject)SubjectManager.Subjects.GetSubject(typeof(CompanySubject));
				return m_subject;
			}
		}

		/// <summary>
		/// Shows the record with that id.
		/// </summary>
		public virtual void LoadData(Guid id)
		{
			m_entityId = id;
			m_subject = this.Subject;
		}
	}
}
