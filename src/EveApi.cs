/*
 * Wraps the EVE API over HTTP POST. SetKey and SetApiUrl store the credentials and the server
 * address. LoadCharacters fills the shared characters list from the account's character rows.
 * LoadSkills then posts once for each listed character to fill in its training state, skill name
 * and end time. TrainingStatus picks a training character and refreshes its countdown from the
 * clock. Every request goes through PostData, and failures are reported as a false or null result
 * plus text readable through ErrorText.
 */
using System;
using System.Text;
using System.Net;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

namespace EveSkillNotify
{

	/// <summary>
	/// Class for API Calls
	/// </summary>
	public class EveApi
	{
		/// <summary>
		/// Current character status
		/// </summary>
		public class characterStatus
		{
			public string CharID = "";
			public string CharName = "";
			/// <summary>
			/// time the skill finishes training
			/// </summary>
			public DateTime SkillFinishes = DateTime.MinValue;
			/// <summary>
			/// Remaining time until SkillFinishes, recomputed against the local clock by
			/// TrainingStatus and LoadSkills; it goes negative once the end time has passed.
			/// </summary>
			public TimeSpan SkillCompletionETA = TimeSpan.Zero;
			public bool IsTraining = false;
			public int SkillID = 0;
			public string SkillName = "";
			/// <summary>
			/// Parsed from trainingToLevel; it is set to 10 when the value is not an integer, and
			/// SkillNotify.ShowSkillInfo treats that as out of range and omits it.
			/// </summary>
			public int TrainingToLevel = 0;
		}


		/// <summary>
		/// Lookup from skill type ID text to skill name, supplied by the caller and only read here.
		/// </summary>
		private Settings SkillTypeIDs;
		/// <summary>
		/// Filled by LoadCharacters, which appends rather than replaces, so the caller clears it
		/// before loading another account.
		/// </summary>
		public List<characterStatus> characters = new List<characterStatus>(); 
		private string userID = "";
		private string apiKey = "";
		private string apiUrl = "https://api.eve-online.com";
		/// <summary>
		/// Cache expiry reported by the server; it stays DateTime.MinValue until a response carries
		/// a parsable value.
		/// </summary>
		private DateTime cachedUntil = DateTime.MinValue;
		private string errorMessage = "";
		public EveApi(Settings inSkillTypeIDs)
		{
			SkillTypeIDs = inSkillTypeIDs;
		}
		


		/// <summary>
		/// Returns the last character in list order whose IsTraining is set, or null if none is. It
		/// recomputes that character's ETA from DateTime.Now so each call gives a current
		/// countdown; e.g. an end time of 12:00 read at 11:30 yields 30 minutes.
		/// </summary>
		public characterStatus TrainingStatus()
		{
			characterStatus thischar = null;
			foreach (characterStatus currchar in characters)
			{
				if (currchar.IsTraining)
					thischar = currchar;
			}
			if (thischar != null)
			{
				DateTime tNow = DateTime.Now;
				DateTime tFinish = thischar.SkillFinishes;
				thischar.SkillCompletionETA = tFinish.Subtract(tNow);
			}
			return thischar;
		}

		public bool LoadCharacters()
		{
			XmlDocument xmldoc = PostData("/account/Characters.xml.aspx", "userID=" + userID + "&apiKey=" + apiKey);
			if (xmldoc == null || CheckForError(xmldoc))
				return false;

			XmlNodeList xmlnodes = xmldoc.GetElementsByTagName("row");

			foreach (XmlNode xmlcharacter in xmlnodes)
			{
				// Only rows with exactly four attributes are taken as character rows; all other
				// rows are skipped.
				if (xmlcharacter.Attributes.Count != 4)
				{
					continue;
				}
				characterStatus thischar = new characterStatus();
				thischar.CharID = xmlcharacter.Attributes["characterID"].InnerText;
				thischar.CharName = xmlcharacter.Attributes["name"].InnerText;
				characters.Add(thischar);
			}
			// An account response with no usable rows counts as a failure and gets its own
			// message.
			if (characters.Count == 0)
			{
				errorMessage = "Server returned no characters";
				return false;
			}
			return true;
		}

		public DateTime CachedUntil
		{
			get { return cachedUntil; }
		}

		public bool LoadSkills()
		{
			foreach (characterStatus currchar in characters)
			{
				XmlDocument xmldoc = PostData("/char/SkillInTraining.xml.aspx", "userID=" + userID + "&apiKey=" + apiKey + "&characterID=" + currchar.CharID);
				// The first failing character stops the loop, leaving characters before it updated
				// and those after it untouched.
				if (xmldoc == null || CheckForError(xmldoc))
					return false;
				// When several characters are queried, the last response's value is kept. A value
				// that does not parse resets cachedUntil to DateTime.MinValue, because
				// TryParseExact writes that on failure.
				XmlNode cachednode = xmldoc.SelectSingleNode("/eveapi/cachedUntil");
				if (cachednode != null)
				{
					DateTime.TryParseExact(cachednode.InnerText, "yyyy-MM-dd H:m:s", CultureInfo.InvariantCulture,
						DateTimeStyles.AssumeUniversal, out cachedUntil);
				}
				XmlNodeList xmlnodes = xmldoc.SelectNodes("/eveapi/result/*");

				foreach (XmlNode xmlnode in xmlnodes)
				{
					bool success = false;
					// Each child of result is matched by name; a field with no matching node keeps
					// whatever value it had from an earlier load.
					switch (xmlnode.Name)
					{
						case "skillInTraining":
							// Values other than "0" and "1" leave IsTraining unchanged.
							if (xmlnode.InnerText == "0")
							{
								currchar.IsTraining = false;
							}
							else if (xmlnode.InnerText == "1")
							{
								currchar.IsTraining = true;
							}
							break;
						case "trainingTypeID":
							success = Int32.TryParse(xmlnode.InnerText, out currchar.SkillID);
							if (!success)
								break;
							// The name lookup uses the raw text, so an ID missing from the skill
							// list is shown as, e.g., "Unknown Skill (1234)".
							bool success2 = SkillTypeIDs.Contains(xmlnode.InnerText);
							if (!success2)
								currchar.SkillName = "Unknown Skill (" + xmlnode.InnerText + ")";
							else
								currchar.SkillName = SkillTypeIDs.Get(xmlnode.InnerText);
							break;
						case "trainingToLevel":
							success = Int32.TryParse(xmlnode.InnerText, out currchar.TrainingToLevel);
							if (!success)
								currchar.TrainingToLevel = 10;
							break;
						// AssumeUniversal without AdjustToUniversal returns the time converted to
						// local, so subtracting DateTime.Now gives a consistent ETA.
						case "trainingEndTime":
							success = DateTime.TryParseExact(xmlnode.InnerText, "yyyy-MM-dd H:m:s", CultureInfo.InvariantCulture,
								DateTimeStyles.AssumeUniversal, out currchar.SkillFinishes);
							if (success)
							{
								DateTime tNow = DateTime.Now;
								DateTime tFinish = currchar.SkillFinishes;
								currchar.SkillCompletionETA = tFinish.Subtract(tNow);
							}
							break;

					}


				}
				// An empty result only sets a message; the loop continues and the method still
				// returns true.
				if (xmlnodes.Count == 0)
				{
					errorMessage = "Server returned no skill training information";
				}
			}

			return true;
		}

		public bool SetKey(string n_UserID, string n_ApiKey)
		{
			userID = n_UserID;
			apiKey = n_ApiKey;
			return true;

		}

		/// <summary>
		/// Server the calls are posted to; an empty address keeps the EVE API server
		/// </summary>
		/// <param name="n_ApiUrl"></param>
		public void SetApiUrl(string n_ApiUrl)
		{
			if (n_ApiUrl != "")
				apiUrl = n_ApiUrl.TrimEnd('/');
		}

		/// <summary>
		/// Sets errorMessage from the first error element's code attribute and text. It returns
		/// false without touching errorMessage when there is no error element.
		/// </summary>
		public bool CheckForError(XmlDocument xmldoc)
		{
			XmlNodeList nodelist = xmldoc.GetElementsByTagName("error");
			if (nodelist.Count > 0)
			{
				XmlNode errornode = nodelist[0];
				errorMessage = "Api Error (" + errornode.Attributes["code"].InnerText + "): " + errornode.InnerText;
				return true;
			}
			return false;
		}


		// Posts a HTTP request
		private XmlDocument PostData(string address, string postinfo)
		{
			// Any exception from the request, the response or XML parsing is caught; its message
			// is stored and null is returned.
			try
			{
				// The form body is encoded as ASCII and its byte count is sent as Content-Length.
				// NoCacheNoStore keeps responses from being served from a local cache.
				byte[] data = Encoding.ASCII.GetBytes(postinfo);

				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(apiUrl + address);
				req.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
				req.Method = "POST";
				req.ContentType = "application/x-www-form-urlencoded";
				req.ContentLength = data.Length;

				System.IO.Stream stream = req.GetRequestStream();
				stream.Write(data, 0, data.Length);
				stream.Close();

				HttpWebResponse resp = (HttpWebResponse)req.GetResponse();

				System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream());
				string returnstring = sr.ReadToEnd();
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.LoadXml(returnstring);
				return xmldoc;

			}
			catch (Exception exp)
			{
				errorMessage = "Could not retrieve information: " + exp.Message;
			}
			return null;
		}
		/// <summary>
		/// Holds the most recent failure message; no method in the class clears it after a success.
		/// </summary>
		public string ErrorText
		{
			get { return errorMessage; }
		}
	}
}
