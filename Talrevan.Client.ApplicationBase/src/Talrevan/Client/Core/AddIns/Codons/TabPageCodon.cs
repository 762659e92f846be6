/*
 * Builds a tab page from its add-in XML definition under the codon name AbstractTabPage. The
 * required title attribute fills Title, and BuildItem passes it through the string parser service
 * before setting it on the page. When Class is set, the add-in creates that object as the page's
 * content panel and gives the page a light gray background. Without a Class, the page has no
 * content panel.
 */
using System.Collections;
using System.Web;

using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.AddIns.Conditions;
using Talrevan.Client.Core.Services;
using Talrevan.Client.UI.MagicLibrary.Controls;

namespace Talrevan.Client.Core.AddIns.Codons
{
	[CodonName("AbstractTabPage")]
	public class TabPageCodon : AbstractCodon
	{
		[XmlMemberAttribute("title", IsRequired = true)]
		private string title = null;

        public string Title {
            get {
                return title;
            }
            set {
            	title = value;
            }

		}


        public override object BuildItem(object owner, object tag, ArrayList subItems, ConditionFailedAction action)
        {
			AbstractTabPage page = new AbstractTabPage();

			StringParserService stringParserService = (StringParserService)ServiceManager.Services.GetService(typeof(StringParserService));

			if (this.Class != null)
			{
                // The created object must be an AbstractPagePanel, or this cast throws.
                page.ContentPanel = (AbstractPagePanel)AddIn.CreateObject(this.Class);
                page.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
			}
			page.Title = stringParserService.Parse(Title);
			return page;
		}

        public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
        {
            // This overload forwards with a null tag, which the build above does not read.
            return BuildItem(owner,null,subItems,action);
        }
	}
}
