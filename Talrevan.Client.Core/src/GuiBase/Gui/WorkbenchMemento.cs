/*
 * Holds the workbench window's bounds and state, and turns them into a WindowState XML element and
 * back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Talrevan.Client.Core.Properties;

namespace Talrevan.Client.GuiBase.Gui
{
	/// <summary>
	/// Where the workbench window stood and whether it was maximized.
	/// </summary>
	public class WorkbenchMemento : IXmlConvertable
	{
		/// <summary>
		/// These are the defaults when nothing was stored: 1024 by 700 at 50,50, in the Normal
		/// state.
		/// </summary>
		Rectangle bounds = new Rectangle(50, 50, 1024, 700);
		FormWindowState windowState = FormWindowState.Normal;

		public WorkbenchMemento()
		{
		}

		public WorkbenchMemento(Rectangle bounds, FormWindowState windowState)
		{
			this.bounds = bounds;
			this.windowState = windowState;
		}

		public Rectangle Bounds {
			get {
				return bounds;
			}
		}

		public FormWindowState WindowState {
			get {
				return windowState;
			}
		}

		public object FromXmlElement(XmlElement element)
		{
			// The bounds attribute reads as x,y,width,height, for example "50,50,1024,700", and
			// windowstate is an enum name such as Maximized. A new memento is returned, and this
			// one is left unchanged.
			string[] values = element.GetAttribute("bounds").Split(',');
			return new WorkbenchMemento(new Rectangle(int.Parse(values[0]), int.Parse(values[1]), int.Parse(values[2]), int.Parse(values[3])),
				(FormWindowState)Enum.Parse(typeof(FormWindowState), element.GetAttribute("windowstate")));
		}

		public XmlElement ToXmlElement(XmlDocument doc)
		{
			XmlElement element = doc.CreateElement("WindowState");
			element.SetAttribute("bounds", bounds.X + "," + bounds.Y + "," + bounds.Width + "," + bounds.Height);
			element.SetAttribute("windowstate", windowState.ToString());
			return element;
		}
	}
}
