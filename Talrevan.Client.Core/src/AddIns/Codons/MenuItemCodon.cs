using System;
using System.Collections;
using System.Windows.Forms;

using Talrevan.Client.Core.AddIns.Conditions;
using Talrevan.Client.Core.Services;

namespace Talrevan.Client.Core.AddIns.Codons
{
	/// <summary>
	/// A menu item: its child codons are its sub items, a label "-" is a separator, and a click
	/// runs the command its class names with the owner and tag the menu was built with.
	/// </summary>
	[CodonName("MenuItem")]
	public class MenuItemCodon : AbstractCodon
	{
		[XmlMemberAttribute("label", IsRequired = true)]
		string label = null;

		public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
		{
			return BuildItem(owner, null, subItems, action);
		}

		public override object BuildItem(object owner, object tag, ArrayList subItems, ConditionFailedAction action)
		{
			if (label == "-") {
				return new ToolStripSeparator();
			}
			StringParserService stringParserService = (StringParserService)ServiceManager.Services.GetService(typeof(StringParserService));
			ToolStripMenuItem item = new ToolStripMenuItem(stringParserService.Parse(label));
			item.Name = ID;
			if (subItems != null) {
				foreach (ToolStripItem subItem in subItems) {
					item.DropDownItems.Add(subItem);
				}
			}
			if (Class != null) {
				item.Click += delegate(object sender, EventArgs e) {
					AbstractCommand command = (AbstractCommand)AddIn.CreateObject(Class);
					command.Owner = owner;
					if (command is AbstractMenuCommand) {
						((AbstractMenuCommand)command).Tag = tag;
					}
					command.Run();
				};
			}
			return item;
		}
	}
}
