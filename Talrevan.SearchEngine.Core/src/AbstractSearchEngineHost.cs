using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core
{
	/// <summary>
	/// 搜索器宿主: makes a site's engine, gives it its target web definitions (the file
	/// {id}.xml beside the site's assembly) and the panel to run it from.
	/// </summary>
	public abstract class AbstractSearchEngineHost : ISearchEngineHost
	{
		private AbstractSearchEngine searchEngine = null;

		public AbstractSearchEngineHost()
		{
		}

		/// <summary>
		/// 创建引擎实例
		/// </summary>
		protected abstract AbstractSearchEngine GetSearchEngineInstance();

		public AbstractSearchEngine SearchEngine
		{
			get
			{
				if (searchEngine == null)
				{
					searchEngine = GetSearchEngineInstance();
					searchEngine.Host = this;
				}
				return searchEngine;
			}
		}

		public Thread CurrentThread
		{
			get { return SearchEngine.CurrentThread; }
		}

		public virtual string GetAvailableField(Guid targetWebId)
		{
			string directory = Path.GetDirectoryName(GetType().Assembly.Location);
			return File.ReadAllText(Path.Combine(directory, targetWebId.ToString() + ".xml"));
		}

		/// <summary>
		/// A label and a choice for each parameter of the current query condition that has a label
		/// and options: choosing an option fixes it, 全部 leaves it to iterate. Then start, stop
		/// and continue.
		/// </summary>
		public virtual Panel GetPanel()
		{
			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.FlowDirection = FlowDirection.TopDown;
			panel.WrapContents = false;
			panel.AutoScroll = true;
			foreach (Parameter parameter in SearchEngine.TargetWeb.CurrentQueryCondition.Parameters)
			{
				if (parameter.Label.Length == 0 || parameter.Options.Count == 0)
					continue;
				Label label = new Label();
				label.Text = parameter.Label;
				label.AutoSize = true;
				ComboBox choice = new ComboBox();
				choice.DropDownStyle = ComboBoxStyle.DropDownList;
				choice.Width = 180;
				choice.Items.Add("全部");
				foreach (Option option in parameter.Options)
					choice.Items.Add(option.Text);
				choice.SelectedIndex = parameter.FixedOption == null ? 0 : parameter.Options.IndexOf(parameter.FixedOption) + 1;
				choice.Tag = parameter;
				choice.SelectedIndexChanged += new EventHandler(Choice_SelectedIndexChanged);
				panel.Controls.Add(label);
				panel.Controls.Add(choice);
			}
			string[] texts = new string[] { "开始", "停止", "继续" };
			EventHandler[] handlers = new EventHandler[] { new EventHandler(Start_Click), new EventHandler(Stop_Click), new EventHandler(Continue_Click) };
			for (int i = 0; i < texts.Length; i++)
			{
				Button button = new Button();
				button.Text = texts[i];
				button.Height = 26;
				button.Name = texts[i];
				button.Click += handlers[i];
				panel.Controls.Add(button);
			}
			return panel;
		}

		private void Choice_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox choice = (ComboBox)sender;
			Parameter parameter = (Parameter)choice.Tag;
			if (choice.SelectedIndex == 0)
			{
				parameter.FixedOption = null;
			}
			else
			{
				Option option = parameter.Options[choice.SelectedIndex - 1];
				parameter.SetFixed(option.Text, option.Value);
			}
		}

		private void Start_Click(object sender, EventArgs e)
		{
			SearchEngine.IsContinue = false;
			SearchEngine.Start();
		}

		private void Stop_Click(object sender, EventArgs e)
		{
			SearchEngine.Stop();
		}

		private void Continue_Click(object sender, EventArgs e)
		{
			SearchEngine.IsContinue = true;
			SearchEngine.Start();
		}
	}
}
