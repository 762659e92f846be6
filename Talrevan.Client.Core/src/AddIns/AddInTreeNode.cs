using System;
using System.Collections;

using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.AddIns.Conditions;

namespace Talrevan.Client.Core.AddIns
{
	/// <summary>
	/// One path of the AddIn tree with its codons in file order.
	/// </summary>
	public class AddInTreeNode
	{
		AddInTree tree;
		string path;
		ArrayList codons = new ArrayList();

		public AddInTreeNode(AddInTree tree, string path)
		{
			this.tree = tree;
			this.path = path;
		}

		public ArrayList Codons {
			get {
				return codons;
			}
		}

		/// <summary>
		/// Builds the item of every codon of this node, in order; a codon with child codons gets
		/// their items as its sub items.
		/// </summary>
		public ArrayList BuildChildItems(object owner)
		{
			return BuildChildItems(owner, null);
		}

		/// <summary>
		/// The same, with a tag for the items, e.g. the id of the company a context menu acts on.
		/// </summary>
		public ArrayList BuildChildItems(object owner, object tag)
		{
			ArrayList items = new ArrayList();
			foreach (AbstractCodon codon in codons) {
				AddInTreeNode childNode = tree.GetChildNode(path + "/" + codon.ID);
				ArrayList subItems = childNode == null ? null : childNode.BuildChildItems(owner, tag);
				items.Add(codon.BuildItem(owner, tag, subItems, ConditionFailedAction.Nothing));
			}
			return items;
		}
	}
}
