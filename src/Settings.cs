using System;
using System.IO;
using System.Collections.Generic;

namespace EveSkillNotify
{
	/// <summary>
	/// key=value settings stored in a text file, one entry a line
	/// </summary>
	public class Settings
	{
		// file the entries are loaded from and saved to
		private string FileName = "";
		// the entries, in the order they were read or set
		private Dictionary<string, string> Values = new Dictionary<string, string>();

		/// <summary>
		/// Load the entries of the file, when it exists
		/// </summary>
		/// <param name="inFileName"></param>
		public Settings(string inFileName)
		{
			FileName = inFileName;
			if (!File.Exists(FileName))
				return;
			foreach (string line in File.ReadAllLines(FileName))
			{
				int split = line.IndexOf('=');
				if (split > 0)
					Values[line.Substring(0, split)] = line.Substring(split + 1);
			}
		}

		/// <summary>
		/// Value of a key, or "" when the key is not set
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string Get(string key)
		{
			string value;
			if (Values.TryGetValue(key, out value))
				return value;
			return "";
		}

		public void Set(string key, string value)
		{
			Values[key] = value;
		}

		public bool Contains(string key)
		{
			return Values.ContainsKey(key);
		}

		/// <summary>
		/// Write every entry back to the file
		/// </summary>
		public void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> entry in Values)
				lines.Add(entry.Key + "=" + entry.Value);
			File.WriteAllLines(FileName, lines.ToArray());
		}
	}
}
