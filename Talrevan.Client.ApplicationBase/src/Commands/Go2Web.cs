/*
 * Opens the address stored in the Product.Company.Web app setting through the shell, using the
 * handler the system assigns to it.
 */
using System.Configuration;

using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Shell;


namespace Talrevan.Client.ApplicationBase.Commands
{
	public class Go2Web : AbstractMenuCommand
	{
		public override bool Run()
		{
			ShellExecute shellExecute = new ShellExecute();
			shellExecute.Path=ConfigurationSettings.AppSettings["Product.Company.Web"];
			shellExecute.Execute();
			return true;
		}

	}  

}
