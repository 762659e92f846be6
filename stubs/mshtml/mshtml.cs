// Stand-in for the mshtml (browser DOM) members that Talrevan's search engine helpers call: a
// document written from HTML, its forms by name and index, a form's action and its input and
// select elements as a browser exposes them. The parsing is done by HtmlAgilityPack.
using System;
using System.Collections;
using System.Text;

using HtmlAgilityPack;

namespace mshtml
{
	public interface IHTMLElement
	{
	}

	public interface IHTMLElementCollection
	{
		/// <summary>
		/// By a name: the index-th element of that name; by a number: the element at that position.
		/// </summary>
		object item(object name, object index);
	}

	public interface IHTMLDocument2
	{
		void write(params object[] psarray);

		IHTMLElementCollection forms { get; }
	}

	public interface IHTMLFormElement : IHTMLElement
	{
		string action { get; }

		/// <summary>
		/// The form itself, as its element collection.
		/// </summary>
		object elements { get; }
	}

	public interface IHTMLInputElement : IHTMLElement
	{
		string name { get; }
		string value { get; }
		string type { get; }
		bool @checked { get; }
	}

	public interface IHTMLSelectElement : IHTMLElement
	{
		string name { get; }
		string value { get; }
	}

	/// <summary>
	/// A document parsed from what was written into it.
	/// </summary>
	public class HTMLDocumentClass : IHTMLDocument2
	{
		private StringBuilder html = new StringBuilder();

		static HTMLDocumentClass()
		{
			// Forms and options hold their content, as in a browser.
			HtmlNode.ElementsFlags.Remove("form");
			HtmlNode.ElementsFlags.Remove("option");
		}

		public void write(params object[] psarray)
		{
			foreach (object text in psarray)
				html.Append(text);
		}

		public IHTMLElementCollection forms
		{
			get
			{
				HtmlDocument document = new HtmlDocument();
				document.LoadHtml(html.ToString());
				ArrayList forms = new ArrayList();
				foreach (HtmlNode node in document.DocumentNode.Descendants("form"))
					forms.Add(new HTMLFormElementClass(node));
				return new HTMLElementCollection(forms);
			}
		}
	}

	public class HTMLElementCollection : IHTMLElementCollection
	{
		private ArrayList elements;

		public HTMLElementCollection(ArrayList elements)
		{
			this.elements = elements;
		}

		public object item(object name, object index)
		{
			int position;
			if (name is int)
				return (int)name < elements.Count ? elements[(int)name] : null;
			if (!int.TryParse(Convert.ToString(index), out position))
				position = 0;
			foreach (HTMLFormElementClass form in elements)
				if (form.name == (string)name && position-- == 0)
					return form;
			return null;
		}
	}

	/// <summary>
	/// An element's attributes with entities decoded.
	/// </summary>
	public class HTMLElementClass : IHTMLElement
	{
		protected HtmlNode node;

		public HTMLElementClass(HtmlNode node)
		{
			this.node = node;
		}

		protected string Attribute(string attributeName, string missing)
		{
			HtmlAttribute attribute = node.Attributes[attributeName];
			return attribute == null ? missing : HtmlEntity.DeEntitize(attribute.Value);
		}

		public string name
		{
			get { return Attribute("name", ""); }
		}
	}

	public class HTMLFormElementClass : HTMLElementClass, IHTMLFormElement
	{
		public HTMLFormElementClass(HtmlNode node) : base(node)
		{
		}

		public string action
		{
			get { return Attribute("action", ""); }
		}

		public object elements
		{
			get { return this; }
		}

		/// <summary>
		/// The form's input and select elements in document order.
		/// </summary>
		public IEnumerator IHTMLFormElement_GetEnumerator()
		{
			ArrayList controls = new ArrayList();
			foreach (HtmlNode control in node.Descendants())
			{
				if (control.Name == "input")
					controls.Add(new HTMLInputElementClass(control));
				else if (control.Name == "select")
					controls.Add(new HTMLSelectElementClass(control));
			}
			return controls.GetEnumerator();
		}
	}

	public class HTMLInputElementClass : HTMLElementClass, IHTMLInputElement
	{
		public HTMLInputElementClass(HtmlNode node) : base(node)
		{
		}

		public string type
		{
			get { return Attribute("type", "text").ToLower(); }
		}

		/// <summary>
		/// A checkbox or radio button without a value has the value "on".
		/// </summary>
		public string value
		{
			get { return Attribute("value", type == "checkbox" || type == "radio" ? "on" : ""); }
		}

		public bool @checked
		{
			get { return node.Attributes["checked"] != null; }
		}
	}

	public class HTMLSelectElementClass : HTMLElementClass, IHTMLSelectElement
	{
		public HTMLSelectElementClass(HtmlNode node) : base(node)
		{
		}

		/// <summary>
		/// The value of the selected option, else of the first; an option without a value gives
		/// its text.
		/// </summary>
		public string value
		{
			get
			{
				HtmlNode chosen = null;
				foreach (HtmlNode option in node.Descendants("option"))
				{
					if (chosen == null || option.Attributes["selected"] != null)
						chosen = option;
					if (option.Attributes["selected"] != null)
						break;
				}
				if (chosen == null)
					return "";
				HtmlAttribute value = chosen.Attributes["value"];
				return HtmlEntity.DeEntitize(value == null ? chosen.InnerText.Trim() : value.Value);
			}
		}
	}
}
