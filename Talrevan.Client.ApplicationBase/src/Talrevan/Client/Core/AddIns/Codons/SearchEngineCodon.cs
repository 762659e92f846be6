using System.Collections;

using Talrevan.Client.Core.AddIns.Conditions;

namespace Talrevan.Client.Core.AddIns.Codons
{
	/// <summary>
	/// A site's search engine: the host class, the target web it loads and its name.
	/// </summary>
	[CodonName("SearchEngine")]
	public class SearchEngineCodon : AbstractCodon
	{
		[XmlMemberAttribute("label", IsRequired = true)]
		private string label = null;

		[XmlMemberAttribute("targetWeb", IsRequired = true)]
		private string targetWeb = null;

		public string Label
		{
			get { return label; }
		}

		public string TargetWeb
		{
			get { return targetWeb; }
		}

		public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
		{
			return this;
		}

		public override string ToString()
		{
			return label;
		}
	}
}
