/*
 * Copies the site into a fresh temp folder, serves that copy on port 8187 and waits until its
 * start page answers, so tests write only to the copy's Billing.xml. Seed restores that file from
 * the source tree, and Rows reads it afresh for checks. Browser keeps cookies across requests, so
 * one Browser stays in one server session. Click rebuilds a form from the last page's inputs and
 * posts it back to that page's address.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;

namespace Welririx.Billing.Tests
{
	/// <summary>Serves a copy of the site, so that the tracked data file stays as it is.</summary>
	public class Site : IDisposable
	{
		public const string Url = "http://127.0.0.1:8187";
		private static readonly string m_sSite = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src/RevisedCode/Customer_Service/"));
		private readonly string m_sCopy = Path.GetTempPath() + Guid.NewGuid().ToString("N");
		private readonly Process m_objServer;

		public Site()
		{
			Process.Start("cp", "-r " + m_sSite + " " + m_sCopy).WaitForExit();
			// The serve script sits three folders above the site source; it is given the port that
			// Url names and the copy's folder.
			m_objServer = Process.Start("sh", m_sSite + "../../../serve 8187 " + m_sCopy);
			// Get swallows connection failures and leaves Html empty, so a server that is not yet
			// listening counts as not ready; at most 240 tries 500 ms apart, about two minutes,
			// and then the constructor returns anyway.
			for(int i = 0; i < 240 && !new Browser().Get("/Default.aspx").Html.Contains("form"); i++)
				Thread.Sleep(500);
		}

		public string DataFile
		{
			get { return m_sCopy + "/App_Data/Billing.xml"; }
		}

		public void Seed()
		{
			// Overwriting undoes what the previous test wrote to the copy.
			File.Copy(m_sSite + "App_Data/Billing.xml", DataFile, true);
		}

		public DataRow[] Rows(string p_sTable, string p_sFilter)
		{
			DataSet objData = new DataSet();
			objData.ReadXml(DataFile);
			return objData.Tables[p_sTable].Select(p_sFilter);
		}

		public void Dispose()
		{
			Process.Start("kill", m_objServer.Id.ToString()).WaitForExit();
			Directory.Delete(m_sCopy, true);
		}
	}

	public class Browser
	{
		/// <summary>
		/// The cookie container carries the session cookie, so the applet kept in the session is
		/// found on the next request.
		/// </summary>
		private readonly HttpClient m_objClient = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

		public string Url, Html;

		/// <summary>Inputs show as [value].</summary>
		public string Text
		{
			// Each input with a value becomes [value] first; then the other tags become spaces,
			// entities are decoded and whitespace is collapsed, so a submit labelled OK reads as
			// "[OK]".
			get { return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(Html, "<input[^>]*value=\"([^\"]*)\"[^>]*>", "[$1]"), "<[^>]+>", " ")), "\\s+", " "); }
		}

		public Browser Get(string p_sPath)
		{
			Html = "";
			try
			{
				Show(m_objClient.GetAsync(Site.Url + p_sPath).Result);
			}
			catch(AggregateException)
			{
			}
			return this;
		}

		/// <summary>Posts the form with the fields (ID, value) set, clicking the first button named or labelled so.</summary>
		public Browser Click(string p_sButton, params string[] p_sFields)
		{
			Dictionary<string, string> dicForm = new Dictionary<string, string>();
			bool bClicked = false;
			foreach(Match objInput in Regex.Matches(Html, "<input[^>]*>"))
			{
				string sType = Attribute(objInput.Value, "type"), sName = Attribute(objInput.Value, "name"), sValue = Attribute(objInput.Value, "value");
				// Fields come as (name suffix, value) pairs; a later matching pair wins.
				for(int i = 0; i < p_sFields.Length; i += 2)
					sValue = sName.EndsWith(p_sFields[i]) ? p_sFields[i + 1] : sValue;
				// Only the first submit whose name ends with p_sButton or whose value equals it is
				// posted; a checkbox is posted only with a non-empty value, so "on" checks it and
				// "" leaves it unchecked.
				if(sType == "submit" ? !bClicked && (sName.EndsWith(p_sButton) || sValue == p_sButton) : sType != "checkbox" || sValue != "")
					dicForm[sName] = sValue;
				bClicked = bClicked || sType == "submit" && dicForm.ContainsKey(sName);
			}
			// Url is that of the last response, after any redirect, so the form goes back to the
			// page it came from.
			Show(m_objClient.PostAsync(Url, new FormUrlEncodedContent(dicForm)).Result);
			return this;
		}

		private static string Attribute(string p_sTag, string p_sName)
		{
			return WebUtility.HtmlDecode(Regex.Match(p_sTag, " " + p_sName + "=\"([^\"]*)\"").Groups[1].Value);
		}

		private void Show(HttpResponseMessage p_objResponse)
		{
			Url = p_objResponse.RequestMessage.RequestUri.ToString();
			Html = p_objResponse.Content.ReadAsStringAsync().Result;
		}
	}
}
