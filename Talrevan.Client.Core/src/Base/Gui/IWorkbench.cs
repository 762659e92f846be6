using System;
using System.Windows.Forms;

using Talrevan.Client.Core.Properties;

namespace Talrevan.Client.Base.Gui
{
	/// <summary>
	/// The main window: its views and its layout to keep between runs.
	/// </summary>
	public interface IWorkbench
	{
		/// <summary>
		/// The window of the view shown, or null.
		/// </summary>
		IWorkbenchWindow ActiveWorkbenchWindow { get; }

		/// <summary>
		/// Shows the view, adding it the first time.
		/// </summary>
		void ShowView(Control viewContent);

		/// <summary>
		/// Builds the menus again from the AddIn tree.
		/// </summary>
		void RedrawAllComponents();

		IXmlConvertable CreateMemento();
	}

	/// <summary>
	/// A window of the workbench holding one view.
	/// </summary>
	public interface IWorkbenchWindow
	{
		Control ViewContent { get; }
	}
}
