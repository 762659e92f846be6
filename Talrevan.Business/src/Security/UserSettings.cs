/*
 * Holds one process-wide set of client settings: the signed-in user's data, auto-login and online
 * flags, the server name, and proxy details. The settings are loaded from and saved to a file in
 * the user's application data folder, named by the settingsFileName app setting. Instance loads
 * the file on first use and falls back to defaults when loading fails. Serialize hands the whole
 * object to SerializationHelper, and Delete removes the file.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

using Talrevan.Security;
using Talrevan.Business.Configuration.Entities;
namespace Talrevan.Business.Security
{
	using Application = System.Windows.Forms.Application;

	/// <summary>
	/// Summary description for UserSettings.
	/// </summary>
	[Serializable]
	public class UserSettings
	{
		/// <summary>
		/// Shared through Instance; it is set either by a successful load or by Initialize.
		/// </summary>
		private static UserSettings m_instance = null;
		private AuthenticationData m_authenticationUser = null;
		private bool isAutoLogin = false;
		private string password = string.Empty;
		private bool isOnline = false;
		private string server= "SearchEngine.example";
		private string proxyServer = string.Empty;
		private string proxyServerPort = string.Empty;
		private string proxyUserName = string.Empty;
		private string proxyPassword = string.Empty;
		private bool isProxy = false;
		
		protected UserSettings()
		{
		}

		/// <summary>
		/// Any exception from loading or from the cast to UserSettings is swallowed, and null is
		/// returned in its place.
		/// </summary>
		public static UserSettings Deserialize()
		{
			try
			{
				object settings = SerializationHelper.Deserialize(Application.UserAppDataPath 
					+ Path.DirectorySeparatorChar + ConfigurationSettings.AppSettings["settingsFileName"]);
				return (UserSettings)settings;
			}
			catch
			{
				return null;
			}
		}

		public void Serialize()
		{
			SerializationHelper.Serialize(this,Application.UserAppDataPath 
				+ Path.DirectorySeparatorChar + ConfigurationSettings.AppSettings["settingsFileName"]);
		}

		/// <summary>
		/// Errors are ignored, and the in-memory instance is left unchanged.
		/// </summary>
		public static void Delete()
		{
			try
			{
				File.Delete(Application.UserAppDataPath 
					+ Path.DirectorySeparatorChar + ConfigurationSettings.AppSettings["settingsFileName"]);
			}
			catch
			{
			}
		}

		public string Server
		{
			get{return this.server;}
			set{this.server=value;}
		}
		/// <summary>
		/// Replaces the current instance with defaults without touching the saved file.
		/// </summary>
		public static void Initialize()
		{
			m_instance = new UserSettings();
		}

		public static UserSettings Instance
		{
			get
			{
				// The file is read only while no instance exists, so changes made to the file
				// afterwards are not reread.
				if(m_instance==null)
					m_instance = UserSettings.Deserialize();

				if( m_instance == null )
				{
					Initialize();
				}

				return m_instance;
			}
		}

        public AuthenticationData AuthenticationUser
        {
            get { return m_authenticationUser; }
            set { m_authenticationUser = value; }
        }

		public bool IsAutoLogin
		{
			get{return this.isAutoLogin;}
			set{this.isAutoLogin = value;}
		}

		public bool IsOnline
		{
			get{return this.isOnline;}
			set{this.isOnline = value;}
		}

		public bool IsProxy
		{
			get{return this.isProxy;}
			set{this.isProxy = value;}
		}

		public string Password
		{
			get{return this.password;}
			set{this.password = value;}
		}

		public string ProxyServer
		{
			get{return this.proxyServer;}
			set{this.proxyServer = value;}
		}

		public string ProxyServerPort
		{
			get{return this.proxyServerPort;}
			set{this.proxyServerPort = value;}
		}

		public string ProxyUserName
		{
			get{return this.proxyUserName;}
			set{this.proxyUserName = value;}
		}

		
		public string ProxyPassword
		{
			get{return this.proxyPassword;}
			set{this.proxyPassword = value;}
		}
	}

}
