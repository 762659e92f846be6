/*
 * Six commands that each forward one action to the open group email dialog. The actions are
 * importing addresses, sending, stopping, exporting successful or failed sends, and resending
 * failures. Every command casts AbstractDialog.CurrentDialog, so each one works only while that
 * dialog is the current dialog; otherwise the cast throws. Each returns true whatever the dialog
 * does.
 */
using System.Windows.Forms;

using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Core.AddIns.Codons;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ImportEmailAddress: AbstractMenuCommand
	{
		public override bool Run()
		{
			((GroupSendEmailDialog)AbstractDialog.CurrentDialog).ImportEmailAddress();
			return true;
		}
	}

	public class SendEmail: AbstractMenuCommand
	{
		public override bool Run()
		{
			((GroupSendEmailDialog)AbstractDialog.CurrentDialog).Send();
			return true;
		}
	}
	public class StopSend: AbstractMenuCommand
	{
		public override bool Run()
		{
			((GroupSendEmailDialog)AbstractDialog.CurrentDialog).Stop();
			return true;
		}
	}

	public class ExportSuccess: AbstractMenuCommand
	{
		/// <summary>
		/// Export(true) selects the successful sends; ExportFailure below passes false for the
		/// failed ones.
		/// </summary>
		public override bool Run()
		{
			((GroupSendEmailDialog)AbstractDialog.CurrentDialog).Export(true);
			return true;
		}
	}
	public class ExportFailure: AbstractMenuCommand
	{
		public override bool Run()
		{
			((GroupSendEmailDialog)AbstractDialog.CurrentDialog).Export(false);
			return true;
		}
	}

	public class RetrySendFailure: AbstractMenuCommand
	{
		public override bool Run()
		{
			((GroupSendEmailDialog)AbstractDialog.CurrentDialog).ReSendFailure();
			return true;
		}
	}


}
