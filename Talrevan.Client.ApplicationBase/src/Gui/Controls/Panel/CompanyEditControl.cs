/*
 * Builds three tab pages of label and text box pairs from flat arrays that alternate a column name
 * with its caption. Each text box is named after its column and each label shows the caption, so a
 * caller can find a field's box by column name. Size is a fixed 480 by 300 and does not depend on
 * the pages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TabPage = Talrevan.Client.UI.MagicLibrary.Controls.TabPage;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
	/// <summary>
	/// The pages of a company's fields: a text box a field, named after its column.
	/// </summary>
	public class CompanyEditControl
	{
		private TabPage[] tabPages;

		public CompanyEditControl()
		{
			tabPages = new TabPage[] {
				CreatePage("基本信息", new string[] { "FullName", "企业名称", "Address", "地址", "PostalCode", "邮编", "Province", "省份", "City", "城市", "IndustryType", "行业" }),
				CreatePage("联系方式", new string[] { "Person", "联系人", "Phone", "电话", "MobilePhone", "手机", "Fax", "传真", "EmailAddress", "邮箱", "Web", "网址" }),
				CreatePage("企业介绍", new string[] { "Description", "企业介绍" })
			};
		}

		private static TabPage CreatePage(string title, string[] fields)
		{
			TabPage page = new TabPage();
			page.Title = title;
			// The array is read two entries at a time, so i is always even and each pair moves
			// down i * 15 = 30 px: pair 0 sits at y 16, pair 1 at 46, pair 5 at 166.
			for (int i = 0; i < fields.Length; i += 2)
			{
				Label label = new Label();
				label.Text = fields[i + 1] + ":";
				label.SetBounds(12, 16 + i * 15, 70, 20);
				TextBox box = new TextBox();
				box.Name = fields[i];
				box.SetBounds(84, 14 + i * 15, 360, 20);
				// Only a page with a single pair, here the description page, gets a tall multiline
				// box of 200 px.
				if (fields.Length == 2)
				{
					box.Multiline = true;
					box.ScrollBars = ScrollBars.Vertical;
					box.Height = 200;
				}
				page.Controls.Add(label);
				page.Controls.Add(box);
			}
			return page;
		}

		public TabPage[] TabPages
		{
			get { return tabPages; }
		}

		public Size Size
		{
			get { return new Size(480, 300); }
		}
	}
}
