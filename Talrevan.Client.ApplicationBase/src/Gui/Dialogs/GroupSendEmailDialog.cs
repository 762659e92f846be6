using System;
using System.Collections;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Talrevan.Business.Application.Entities;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.Pattern;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
	/// <summary>
	/// 群发邮件: imports the addresses of the companies of the current company query, sends them
	/// the subject and body typed here on a background thread, and keeps who succeeded and who
	/// failed. The mail goes from SmtpFrom through the SMTP server of the settings SmtpServer and
	/// SmtpPort, or into the folder SmtpPickupDirectory when that is set.
	/// </summary>
	public class GroupSendEmailDialog : AbstractDialog
	{
		private static GroupSendEmailDialog instance = null;

		protected TextBox txtSubject = new TextBox();
		protected TextBox txtBody = new TextBox();
		protected ListView lvAddresses = new ListView();
		protected Label lblStatus = new Label();
		protected ArrayList m_addresses = new ArrayList();
		protected ArrayList m_successes = ArrayList.Synchronized(new ArrayList());
		protected ArrayList m_failures = ArrayList.Synchronized(new ArrayList());
		protected Thread m_sendThread = null;
		protected bool m_isStopped = false;

		/// <summary>
		/// The one dialog, made again after it was closed.
		/// </summary>
		public static GroupSendEmailDialog Instance
		{
			get
			{
				if (instance == null || instance.IsDisposed)
					instance = new GroupSendEmailDialog();
				return instance;
			}
		}

		public GroupSendEmailDialog()
		{
			this.Text = "群发邮件";
			this.ClientSize = new Size(600, 440);
			TableLayoutPanel layout = new TableLayoutPanel();
			layout.Dock = DockStyle.Fill;
			layout.ColumnCount = 2;
			layout.RowCount = 4;
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
			layout.RowStyles.Add(new RowStyle(SizeType.Percent, 40));
			layout.RowStyles.Add(new RowStyle(SizeType.Percent, 60));
			layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24));
			txtSubject.Dock = DockStyle.Fill;
			txtBody.Multiline = true;
			txtBody.ScrollBars = ScrollBars.Vertical;
			txtBody.Dock = DockStyle.Fill;
			lvAddresses.View = System.Windows.Forms.View.Details;
			lvAddresses.FullRowSelect = true;
			lvAddresses.Dock = DockStyle.Fill;
			lvAddresses.Columns.Add("邮件地址", 300);
			lvAddresses.Columns.Add("状态", 200);
			lblStatus.Dock = DockStyle.Fill;
			layout.Controls.Add(NewLabel("主题:"), 0, 0);
			layout.Controls.Add(txtSubject, 1, 0);
			layout.Controls.Add(NewLabel("内容:"), 0, 1);
			layout.Controls.Add(txtBody, 1, 1);
			layout.Controls.Add(NewLabel("收件人:"), 0, 2);
			layout.Controls.Add(lvAddresses, 1, 2);
			layout.Controls.Add(lblStatus, 1, 3);
			this.Controls.Add(layout);
			CreateMenuBar("/System/Dialog/GroupSendEmailDialog/MenuBar");
		}

		private static Label NewLabel(string text)
		{
			Label label = new Label();
			label.Text = text;
			label.Dock = DockStyle.Fill;
			return label;
		}

		/// <summary>
		/// Takes the addresses of every company the current company query selects; a field with
		/// several addresses is split on ';'.
		/// </summary>
		public void ImportEmailAddress()
		{
			CompanySubject subject = (CompanySubject)SubjectManager.Subjects.GetSubject(typeof(CompanySubject));
			CompanyData companys = subject.GetAllCompany();
			foreach (CompanyData.CompanysRow company in companys.Companys.Rows)
			{
				if (company.EmailAddress == null)
					continue;
				foreach (string address in company.EmailAddress.Split(';'))
					if (address.Trim().Length > 0 && !m_addresses.Contains(address.Trim()))
					{
						m_addresses.Add(address.Trim());
						lvAddresses.Items.Add(new ListViewItem(new string[] { address.Trim(), "" }));
					}
			}
			ShowStatus();
		}

		/// <summary>
		/// Sends to every imported address not sent to yet.
		/// </summary>
		public void Send()
		{
			ArrayList pending = new ArrayList();
			foreach (string address in m_addresses)
				if (!m_successes.Contains(address) && !m_failures.Contains(address))
					pending.Add(address);
			StartSending(pending);
		}

		/// <summary>
		/// Sends to the failed addresses again; each stays failed until it is retried.
		/// </summary>
		public void ReSendFailure()
		{
			StartSending(new ArrayList(m_failures));
		}

		public void Stop()
		{
			m_isStopped = true;
		}

		private void StartSending(ArrayList pending)
		{
			if (m_sendThread != null && m_sendThread.IsAlive)
				return;
			m_isStopped = false;
			string subject = txtSubject.Text;
			string body = txtBody.Text;
			m_sendThread = new Thread(delegate() { SendAll(pending, subject, body); });
			m_sendThread.IsBackground = true;
			m_sendThread.Start();
		}

		private void SendAll(ArrayList pending, string subject, string body)
		{
			SmtpClient client = new SmtpClient();
			string pickupDirectory = ConfigurationSettings.AppSettings["SmtpPickupDirectory"];
			if (pickupDirectory != null && pickupDirectory.Length > 0)
			{
				// A relative folder lies beside the program.
				client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
				client.PickupDirectoryLocation = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pickupDirectory)).FullName;
			}
			else
			{
				client.Host = ConfigurationSettings.AppSettings["SmtpServer"];
				client.Port = int.Parse(ConfigurationSettings.AppSettings["SmtpPort"]);
			}
			foreach (string address in pending)
			{
				if (m_isStopped)
					break;
				string status;
				m_failures.Remove(address);
				try
				{
					MailMessage message = new MailMessage(ConfigurationSettings.AppSettings["SmtpFrom"], address, subject, body);
					message.SubjectEncoding = message.BodyEncoding = Encoding.UTF8;
					client.Send(message);
					m_successes.Add(address);
					status = "发送成功";
				}
				catch (Exception ex)
				{
					m_failures.Add(address);
					status = "发送失败：" + ex.Message;
				}
				string sent = address;
				Report(delegate {
					foreach (ListViewItem item in lvAddresses.Items)
						if (item.Text == sent)
							item.SubItems[1].Text = status;
					ShowStatus();
				});
			}
		}

		private void Report(MethodInvoker report)
		{
			if (this.IsHandleCreated)
				this.BeginInvoke(report);
			else
				report();
		}

		private void ShowStatus()
		{
			lblStatus.Text = string.Format("共 {0} 个地址，成功 {1} 个，失败 {2} 个", m_addresses.Count, m_successes.Count, m_failures.Count);
		}

		/// <summary>
		/// Writes the addresses that succeeded, or failed, to a file the user names.
		/// </summary>
		public void Export(bool success)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "文本文件 (*.txt)|*.txt";
				dialog.FileName = success ? "成功.txt" : "失败.txt";
				if (dialog.ShowDialog(this) == DialogResult.OK)
					Export(success, dialog.FileName);
			}
		}

		/// <summary>
		/// Writes the addresses that succeeded, or failed, a line each.
		/// </summary>
		public void Export(bool success, string fileName)
		{
			File.WriteAllLines(fileName, (string[])(success ? m_successes : m_failures).ToArray(typeof(string)));
		}
	}
}
