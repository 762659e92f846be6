/*
 * Serves as the main form, with three parts: a menu bar built from the AddIn tree node
 * /Workbench/MainMenu, a tab control with one tab for each shown view, and a status bar when its
 * service is registered. InitializeWorkspace lays these out, and RedrawAllComponents fills the
 * menu. ShowView reuses the tab that already holds a view. CreateMemento and SetMemento save and
 * restore the window's place and state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.Properties;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Services;

namespace Talrevan.Client.GuiBase.Gui
{
	/// <summary>
	/// The main window: the main menu from /Workbench/MainMenu, a tab a view, the status bar.
	/// </summary>
	public class DefaultWorkbench : Form, IWorkbench
	{
		const string mainMenuPath = "/Workbench/MainMenu";

		MenuStrip mainMenu = new MenuStrip();
		TabControl viewArea = new TabControl();

		public DefaultWorkbench()
		{
			this.Text = "Talrevan";
		}

		/// <summary>
		/// Lays out the menu bar, the view area and the status bar.
		/// </summary>
		public void InitializeWorkspace()
		{
			viewArea.Dock = DockStyle.Fill;
			// The Fill view area is added before the status bar and the menu, because WinForms
			// docks the last added control first.
			this.Controls.Add(viewArea);
			DefaultStatusBarService statusBarService = (DefaultStatusBarService)ServiceManager.Services.GetService(typeof(DefaultStatusBarService));
			// The status bar shows only when its service is registered.
			if (statusBarService != null)
				this.Controls.Add(statusBarService.Control);
			this.Controls.Add(mainMenu);
			this.MainMenuStrip = mainMenu;
		}

		public void RedrawAllComponents()
		{
			// Clearing first keeps a redraw from adding the items twice.
			mainMenu.Items.Clear();
			foreach (ToolStripItem item in AddInTreeSingleton.AddInTree.GetTreeNode(mainMenuPath).BuildChildItems(this))
				mainMenu.Items.Add(item);
		}

		public IWorkbenchWindow ActiveWorkbenchWindow {
			get {
				// This is null when no tab is open.
				return (IWorkbenchWindow)viewArea.SelectedTab;
			}
		}

		public void ShowView(Control viewContent)
		{
			// Views match by reference, so showing a view twice selects its tab instead of adding
			// another.
			foreach (WorkbenchWindow window in viewArea.TabPages)
				if (window.ViewContent == viewContent) {
					viewArea.SelectedTab = window;
					return;
				}
			WorkbenchWindow newWindow = new WorkbenchWindow(viewContent);
			viewArea.TabPages.Add(newWindow);
			viewArea.SelectedTab = newWindow;
		}

		public IXmlConvertable CreateMemento()
		{
			// When the window is maximized or minimized, RestoreBounds gives its normal position,
			// so that position is what gets saved.
			return new WorkbenchMemento(this.WindowState == FormWindowState.Normal ? this.Bounds : this.RestoreBounds, this.WindowState);
		}

		public void SetMemento(IXmlConvertable memento)
		{
			WorkbenchMemento workbenchMemento = (WorkbenchMemento)memento;
			// A Manual start position keeps the form from overriding the restored Bounds.
			this.StartPosition = FormStartPosition.Manual;
			this.Bounds = workbenchMemento.Bounds;
			this.WindowState = workbenchMemento.WindowState;
		}
	}

	/// <summary>
	/// A tab of the workbench holding one view; the view's Text is its title.
	/// </summary>
	public class WorkbenchWindow : TabPage, IWorkbenchWindow
	{
		Control viewContent;

		public WorkbenchWindow(Control viewContent)
		{
			this.viewContent = viewContent;
			this.Text = viewContent.Text;
			viewContent.Dock = DockStyle.Fill;
			this.Controls.Add(viewContent);
		}

		public Control ViewContent {
			get {
				return viewContent;
			}
		}
	}
}
