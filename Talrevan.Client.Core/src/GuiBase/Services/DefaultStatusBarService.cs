/*
 * Builds the workbench's status strip with a message label, a user label and an online label, and
 * sets the text of the last two.
 */
using System;
using System.Windows.Forms;

namespace Talrevan.Client.GuiBase.Services
{
	/// <summary>
	/// The status bar of the workbench: the signed-in user and the online state.
	/// </summary>
	public class DefaultStatusBarService
	{
		StatusStrip statusBar = new StatusStrip();
		ToolStripStatusLabel messageLabel = new ToolStripStatusLabel();
		ToolStripStatusLabel userLabel = new ToolStripStatusLabel();
		ToolStripStatusLabel onlineLabel = new ToolStripStatusLabel();

		public DefaultStatusBarService()
		{
			// Spring makes the message label take the spare width, which pushes the other two
			// labels to the right edge.
			messageLabel.Spring = true;
			messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			statusBar.Items.AddRange(new ToolStripItem[] { messageLabel, userLabel, onlineLabel });
		}

		public Control Control {
			get {
				return statusBar;
			}
		}

		public void SetUserInfo(string userInfo)
		{
			userLabel.Text = userInfo;
		}

		public void SetOfflineStatus(bool isOffline)
		{
			// true shows 离线 and false shows 在线.
			onlineLabel.Text = isOffline ? "离线" : "在线";
		}
	}
}
