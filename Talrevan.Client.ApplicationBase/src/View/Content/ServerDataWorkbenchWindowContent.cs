/*
 * Reuses the company list and filters of its base with ServerDataSubject and its own title. Its
 * Content hides the base's property and keeps its own single instance, separate from the base's.
 */
using System;

using Talrevan.Client.ApplicationBase.Business;

namespace Talrevan.Client.ApplicationBase.View.Content
{
	/// <summary>
	/// 服务器数据: the company list over the ServerDataSubject.
	/// </summary>
	public class ServerDataWorkbenchWindowContent : CompanyWorkbenchWindowContent
	{
		private static ServerDataWorkbenchWindowContent content = null;

		public new static ServerDataWorkbenchWindowContent Content
		{
			get
			{
				if (content == null)
					content = new ServerDataWorkbenchWindowContent();
				return content;
			}
		}

		public ServerDataWorkbenchWindowContent() : base(typeof(ServerDataSubject), "服务器数据")
		{
		}
	}
}
