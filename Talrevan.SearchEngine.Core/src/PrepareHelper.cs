/*
 * Signs in to the target site before searching. Prepare first fetches the configured session page
 * and collects the sign-in form's fields into `form`. SignIn then lays the configured sign-in
 * parameters over those fields and sends them to the sign-in action, showing a dialog first when a
 * validation code is needed. `isSignedIn` is set after the request, so later Prepare calls still
 * fetch the session page but SignIn sends nothing more.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core
{
	/// <summary>
	/// PrepareHelper 总结说明。
	/// </summary>
	public class PrepareHelper
	{
		public PrepareHelper()
		{
			form = new NameValueCollection();
			queryString = new NameValueCollection();
		}

		public bool Prepare()
		{			
			// GetSession must run first, because SignIn's form data builds on the fields collected
			// from the session page.
			GetSession();
			return SignIn();
		}

		#region public property
		/// <summary>
		/// 是否已经登录成功
		/// </summary>
		public bool IsSignedIn
		{
			get
			{
				return isSignedIn;
			}
			set
			{
				isSignedIn = value;
			}
		}

		public AbstractSearchEngine SearchEngine
		{
			get
			{
				return searchEngine;
			}
			set
			{
				searchEngine = value;
			}
		}
		#endregion

		/// <summary>
		/// Makes a query string for reuse.
		/// </summary>
		protected string MarshalQueryString()
		{
			string result = string.Empty;

			foreach (string key in queryString.Keys)
			{
				// Keys are not encoded; values are used as stored.
				string temp = key + "=" + queryString[key].ToString();
				if (result.Length==0)
					result = temp;
				else
					result = result + "&" + temp;
			}
			return result;
		}

		/// <summary>
		/// Makes a form string for reuse.
		/// </summary>
		protected string MarshalForm()
		{
			string result = string.Empty;

			// Repeated keys give one pair per value. Keys are encoded here, and values are taken
			// as already encoded.
			foreach (string key in this.form.Keys)
			foreach (string value in this.form.GetValues(key))
			{
				string temp = HttpUtility.UrlEncode(key) + "=" + value;

				if (result.Length==0)
					result = temp;
				else
					result = result + "&" + temp;
			}
			return result;
		}

		/// <summary>
		/// Collects the sign-in form's fields using the same rules as navigation parsing: checked
		/// boxes and radios only, no buttons or submits, and selects included. It does not handle
		/// the action placeholder or the page count, and it only adds to `form`.
		/// </summary>
		private void Parse(string content)
		{
			Encoding encode = Encoding.Default;
			try
			{
				// An empty or unknown session encoding throws, and the catch keeps the system
				// default.
				encode = Encoding.GetEncoding(this.SearchEngine.TargetWeb.Prepare.Session.Encoding);
			}
			catch{}
			//for extract form element.
			if (this.SearchEngine.TargetWeb.Prepare.SignInForm.FormName.Length>0)
			{
				mshtml.HTMLDocumentClass doc  = new mshtml.HTMLDocumentClass();
				mshtml.IHTMLDocument2 doc2 = doc;
				doc2.write(content);
				mshtml.IHTMLFormElement frm = null;
				if(this.SearchEngine.TargetWeb.Prepare.SignInForm.FormName.Length>0)
					frm = (mshtml.IHTMLFormElement)doc2.forms.item(this.SearchEngine.TargetWeb.Prepare.SignInForm.FormName,this.SearchEngine.TargetWeb.Prepare.SignInForm.FormIndex);
				else
					frm = (mshtml.IHTMLFormElement)doc2.forms.item(int.Parse(this.SearchEngine.TargetWeb.Prepare.SignInForm.FormIndex),0);

				// If no form matches, nothing is collected, and SignIn later sends only its
				// configured parameters.
				if (frm == null) return;

				mshtml.HTMLFormElementClass frmClass = (mshtml.HTMLFormElementClass)frm.elements;
				System.Collections.IEnumerator enumerator = frmClass.IHTMLFormElement_GetEnumerator();
				while(enumerator.MoveNext() && enumerator.Current!=null)
				{
					mshtml.IHTMLElement ele = (mshtml.IHTMLElement)enumerator.Current;
					if (ele is mshtml.IHTMLInputElement)
					{
						try
						{
							// Parentheses and apostrophes, which UrlEncode leaves unchanged, are
							// percent-encoded by hand.
							string value = HttpUtility.UrlEncode(((mshtml.IHTMLInputElement)ele).value ?? string.Empty,encode).Replace("(","%28").Replace(")","%29").Replace("'","%27");
							string name = ((mshtml.IHTMLInputElement)ele).name;
							if (name.Length>0)
							{								
								if (value==null) value = string.Empty;
								{
									if (((mshtml.IHTMLInputElement)ele).type=="checkbox" || ((mshtml.IHTMLInputElement)ele).type=="radio")
									{
										if (((mshtml.IHTMLInputElement)ele).@checked) form.Add(name,value);
									}
									else if (((mshtml.IHTMLInputElement)ele).type != "button" && ((mshtml.IHTMLInputElement)ele).type != "submit") form.Add(name,value);									
								}
							}
						}
						catch{}
					}
					else if (ele is mshtml.IHTMLSelectElement)
					{	
						
						try
						{
							string value = HttpUtility.UrlEncode(((mshtml.IHTMLSelectElement)ele).value,encode);
							string name = ((mshtml.IHTMLSelectElement)ele).name;
							if (value==null) value = string.Empty;
							form.Add(name,value);

						}
						catch{}						
					}
				}
			}
		}

		/// <summary>
		/// 登录前的准备工作 第一阶段，获取必要的session 等同一数据 第二阶段 发送登录请求
		/// </summary>
		protected virtual void GetSession()
		{
			// Does nothing when there is no Prepare or Session configuration. Parse errors are
			// swallowed, so sign-in goes ahead with whatever fields were collected.
			if (this.SearchEngine.TargetWeb.Prepare!=null && this.SearchEngine.TargetWeb.Prepare.Session!=null)
			{
				string url = this.SearchEngine.TargetWeb.Prepare.Session.Url;
				HttpMethod method = this.SearchEngine.TargetWeb.Prepare.Session.Method;
				string encoding = this.SearchEngine.TargetWeb.Prepare.Session.Encoding;
				string content = this.SearchEngine.WebCatcher.GetPage(url,method,string.Empty,encoding);
				try
				{
					Parse(content);
				}
				catch{}
			}
		}

		/// <summary>
		/// 第二阶段 发送登录请求
		/// </summary>
		protected virtual bool SignIn()
		{
			// Returns true with no request when sign-in is not configured or has already
			// succeeded.
			if (this.SearchEngine.TargetWeb.Prepare==null || this.SearchEngine.TargetWeb.Prepare.SignInForm == null || isSignedIn) return true;
			UI.SignInDialog signInDialog = null;
			if (this.SearchEngine.TargetWeb.Prepare.SignInForm.IsNeedValidateCode)
			{
				signInDialog = new UI.SignInDialog();
				try
				{
					signInDialog.SearchEngine = this.SearchEngine;
					signInDialog.SignInForm = this.SearchEngine.TargetWeb.Prepare.SignInForm;
					// Any dialog result other than OK stops sign-in with false. The finally block
					// disposes the dialog on both paths.
					if (signInDialog.ShowDialog()!=System.Windows.Forms.DialogResult.OK) return false;
				}
				finally
				{
					signInDialog.Dispose();
				}
			}

			string data = string.Empty;

			foreach (Parameter parameter in this.SearchEngine.TargetWeb.Prepare.SignInForm.Parameters)
			{
				if (this.SearchEngine.TargetWeb.Prepare.SignInForm.FormName.Length>0)
				{
					// Form values are held encoded, as the parsed ones are.
					form.Set(parameter.Name,HttpUtility.UrlEncode(parameter.Value));
					// The whole form is marshalled again on every pass, so after the last
					// parameter `data` holds all collected fields plus every configured value.
					data = MarshalForm();
				}
				else
				{
					// Without a form name, the data is built from the configured parameters alone.
					// Names and values are encoded with the default UTF-8 UrlEncode.
					if (data.Length==0)
						data = HttpUtility.UrlEncode(parameter.Name) + "=" + HttpUtility.UrlEncode(parameter.Value);
					else
						data = data + "&" + HttpUtility.UrlEncode(parameter.Name) + "=" + HttpUtility.UrlEncode(parameter.Value);
				}
			}

			string url = this.SearchEngine.TargetWeb.Prepare.SignInForm.Action;
			string encoding = this.SearchEngine.TargetWeb.Prepare.SignInForm.Encoding;
			HttpMethod method = this.SearchEngine.TargetWeb.Prepare.SignInForm.Method;
			string content = this.SearchEngine.WebCatcher.GetPage(url,method,data,encoding);
			// Sign-in is marked done after the request, whatever page comes back.
			isSignedIn = true;
			return true;
		}

		#region private fields
		protected AbstractSearchEngine searchEngine;


		/// <summary>
		/// 表单集合
		/// </summary>
		protected NameValueCollection form;

		/// <summary>
		/// 查询字符串
		/// </summary>
		protected NameValueCollection queryString;

		/// <summary>
		/// 是否已经登录
		/// </summary>
		protected bool isSignedIn = false;
		#endregion
	}
}
