/*
 * Keeps every query, paging and save behavior of CompanySubject unchanged.
 */
using Talrevan.Client.Pattern;

namespace Talrevan.Client.ApplicationBase.Business
{
	public class ServerDataSubject: CompanySubject
	{
		public ServerDataSubject()
		{
		}

	}
}
