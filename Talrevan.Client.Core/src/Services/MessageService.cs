using System;
using System.Windows.Forms;

namespace Talrevan.Client.Core.Services
{
	/// <summary>
	/// Asks the user.
	/// </summary>
	public class MessageService
	{
		/// <summary>
		/// True when the user answers Yes.
		/// </summary>
		public bool AskQuestion(string question)
		{
			return MessageBox.Show(question, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}
	}
}
