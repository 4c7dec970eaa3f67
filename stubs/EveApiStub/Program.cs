// Stand-in for the EVE API server, which was shut down long ago: answers the two calls that
// EveApi makes (/account/Characters.xml.aspx and /char/SkillInTraining.xml.aspx) from a data
// file, on a local HttpListener prefix.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Collections.Generic;

namespace EveApiStub
{
	/// <summary>
	/// Local EVE API server
	/// </summary>
	public class Program
	{
		/// <summary>
		/// Serve until the process is ended
		/// </summary>
		/// <param name="args">listener prefix, data file</param>
		static void Main(string[] args)
		{
			string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
			string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt");
			Start(prefix, dataFile);
			Console.WriteLine("EVE API stand-in listening on " + prefix);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Read the accounts and answer requests on a background thread until the listener is closed.
		/// Each data line: userID, apiKey, characterID, name, corporationName, corporationID,
		/// trainingTypeID (0 when not training), trainingToLevel, minutes from the start until training ends
		/// </summary>
		/// <param name="prefix"></param>
		/// <param name="dataFile"></param>
		/// <returns></returns>
		public static HttpListener Start(string prefix, string dataFile)
		{
			string[][] accounts = File.ReadAllLines(dataFile).Where(line => line.Trim() != "").Select(line => line.Split('\t')).ToArray();
			DateTime started = DateTime.UtcNow;
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Thread thread = new Thread(delegate()
			{
				while (true)
				{
					HttpListenerContext context;
					try
					{
						context = listener.GetContext();
					}
					catch (Exception)
					{
						return;
					}
					Answer(context, accounts, started);
				}
			});
			thread.IsBackground = true;
			thread.Start();
			return listener;
		}

		// Answer one POST with the eveapi document
		private static void Answer(HttpListenerContext context, string[][] accounts, DateTime started)
		{
			string path = context.Request.Url.AbsolutePath;
			if (path != "/account/Characters.xml.aspx" && path != "/char/SkillInTraining.xml.aspx")
			{
				context.Response.StatusCode = 404;
				context.Response.Close();
				return;
			}
			Dictionary<string, string> form = new Dictionary<string, string>();
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			foreach (string field in body.Split('&'))
			{
				string[] pair = field.Split(new char[] { '=' }, 2);
				if (pair.Length == 2)
					form[Uri.UnescapeDataString(pair[0])] = Uri.UnescapeDataString(pair[1]);
			}
			string userID, apiKey, characterID;
			form.TryGetValue("userID", out userID);
			form.TryGetValue("apiKey", out apiKey);
			form.TryGetValue("characterID", out characterID);
			string[][] characters = accounts.Where(a => a[0] == userID && a[1] == apiKey).ToArray();
			string[] character = characters.FirstOrDefault(a => a[2] == characterID);

			XElement result;
			if (characters.Length == 0)
				result = new XElement("error", new XAttribute("code", "203"), "Authentication failure.");
			else if (path == "/account/Characters.xml.aspx")
				result = new XElement("result", new XElement("rowset", new XAttribute("name", "characters"), new XAttribute("key", "characterID"),
					new XAttribute("columns", "name,characterID,corporationName,corporationID"),
					characters.Select(a => new XElement("row", new XAttribute("name", a[3]), new XAttribute("characterID", a[2]),
						new XAttribute("corporationName", a[4]), new XAttribute("corporationID", a[5])))));
			else if (character == null)
				result = new XElement("error", new XAttribute("code", "105"), "Invalid characterID.");
			else if (character[6] == "0")
				result = new XElement("result", new XElement("skillInTraining", "0"));
			else
				result = new XElement("result", new XElement("skillInTraining", "1"),
					new XElement("trainingEndTime", Time(started.AddMinutes(Double.Parse(character[8])))),
					new XElement("trainingTypeID", character[6]), new XElement("trainingToLevel", character[7]));

			DateTime now = DateTime.UtcNow;
			XElement eveapi = new XElement("eveapi", new XAttribute("version", "2"), new XElement("currentTime", Time(now)),
				result, new XElement("cachedUntil", Time(now.AddMinutes(10))));
			byte[] data = Encoding.UTF8.GetBytes(eveapi.ToString());
			context.Response.ContentType = "text/xml";
			context.Response.OutputStream.Write(data, 0, data.Length);
			context.Response.Close();
		}

		// API time format, UTC
		private static string Time(DateTime utc)
		{
			return utc.ToString("yyyy-MM-dd HH:mm:ss");
		}
	}
}
