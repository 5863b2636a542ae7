// The result pane's page view of the console window stand-in, also the window of the Internet
// Explorer stand-in: a page loaded by the browser stand-in shown as its text, links, buttons,
// inputs and lists.
using System;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using HtmlAgilityPack;

namespace MmcHost
{
	public class PageView : FlowLayoutPanel
	{
		private static readonly string[] Blocks = { "p", "div", "br", "tr", "li", "ul", "table", "h1", "h2", "h3", "h4", "hr", "form" };

		public PageView()
		{
			Dock = DockStyle.Fill;
			AutoScroll = true;
			BackColor = Color.White;
		}

		/// <summary>
		/// Shows the page's body in place of what was shown; null clears the view.
		/// </summary>
		public void Show(HostDocument page)
		{
			Controls.Clear();
			if (page != null)
			{
				StringBuilder text = new StringBuilder();
				Show(page, page.Root.SelectSingleNode("//body") ?? page.Root, text);
				Flush(text, false);
			}
		}

		/// <summary>
		/// Shows a page's text, links, buttons, inputs and lists in document order; a click or an
		/// entry goes to the page's element.
		/// </summary>
		private void Show(HostDocument page, HtmlNode node, StringBuilder text)
		{
			foreach (HtmlNode child in node.ChildNodes)
			{
				if (child.NodeType == HtmlNodeType.Text)
					text.Append(HtmlEntity.DeEntitize(child.InnerText));
				if (child.NodeType != HtmlNodeType.Element || child.Name == "script" || child.Name == "style" || child.Name == "head")
					continue;
				HostElement element = page.Element(child);
				Control control = null;
				if (child.Name == "a" && child.Attributes["href"] != null)
				{
					LinkLabel link = new LinkLabel();
					link.UseMnemonic = false;
					link.Text = element.innerText;
					link.LinkClicked += delegate { element.click(); };
					control = link;
				}
				else if (child.Name == "button" || element is HostInput && Regex.IsMatch(((HostInput)element).type, "^(button|submit|reset)$"))
				{
					Button button = new Button();
					button.UseMnemonic = false;
					button.Text = element is HostInput ? ((HostInput)element).value : element.innerText;
					button.Click += delegate { element.click(); };
					control = button;
				}
				else if (element is HostInput && Regex.IsMatch(((HostInput)element).type, "^(text|password)$"))
				{
					TextBox box = new TextBox();
					box.Text = ((HostInput)element).value;
					box.TextChanged += delegate { ((HostInput)element).value = box.Text; };
					control = box;
				}
				else if (element is HostSelect)
				{
					HostSelect select = (HostSelect)element;
					ComboBox list = new ComboBox();
					list.DropDownStyle = ComboBoxStyle.DropDownList;
					foreach (System.Collections.Generic.KeyValuePair<string, string> option in select.Options)
					{
						list.Items.Add(option.Value);
						if (option.Key == select.value)
							list.SelectedIndex = list.Items.Count - 1;
					}
					list.SelectedIndexChanged += delegate { select.value = select.Options[list.SelectedIndex].Key; };
					control = list;
				}
				if (control != null)
				{
					Flush(text, false);
					control.AutoSize = !(control is TextBox || control is ComboBox);
					Controls.Add(control);
				}
				else if (child.Name != "input" && child.Name != "img")
				{
					bool block = Array.IndexOf(Blocks, child.Name) >= 0;
					if (block)
						Flush(text, true);
					Show(page, child, text);
					if (block)
						Flush(text, true);
				}
			}
		}

		private void Flush(StringBuilder text, bool lineBreak)
		{
			string line = Regex.Replace(text.ToString(), @"\s+", " ").Trim();
			text.Length = 0;
			if (line.Length > 0)
			{
				Label label = new Label();
				label.UseMnemonic = false;
				label.Text = line;
				label.AutoSize = true;
				label.MaximumSize = new Size(Math.Max(200, ClientSize.Width - 30), 0);
				Controls.Add(label);
			}
			if (lineBreak && Controls.Count > 0)
				SetFlowBreak(Controls[Controls.Count - 1], true);
		}
	}
}
