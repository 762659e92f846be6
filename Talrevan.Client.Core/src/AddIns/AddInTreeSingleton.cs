using System;

namespace Talrevan.Client.Core.AddIns
{
	/// <summary>
	/// Holds the one AddIn tree of the program.
	/// </summary>
	public class AddInTreeSingleton
	{
		static AddInTree addInTree = null;

		/// <summary>
		/// The tree loaded by the last call of Initialize.
		/// </summary>
		public static AddInTree AddInTree {
			get {
				return addInTree;
			}
		}

		/// <summary>
		/// Loads the tree from the given .addin file; the assemblies it imports are found beside it.
		/// </summary>
		public static void Initialize(string addInFileName)
		{
			AddInTree tree = new AddInTree();
			tree.InsertAddIn(new AddIn(addInFileName));
			addInTree = tree;
		}
	}
}
