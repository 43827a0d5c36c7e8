// Stand-in for the SmartLocalization plug-in's LanguageManager: a working one that reads the
// language files Resources/Localization/<code> (one key=value a line) and tells its listeners
// when the language changes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		static LanguageManager instance;
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanguageManager();
					instance.ChangeLanguage("en");
				}
				return instance;
			}
		}

		public static bool HasInstance { get { return instance != null; } }

		public event Action<LanguageManager> OnChangeLanguage;

		public string CurrentLanguage { get; private set; }

		static LanguageManager() { EngineHost.OnReset += () => instance = null; }

		public void ChangeLanguage(string languageCode)
		{
			TextAsset file = Resources.Load("Localization/" + languageCode) as TextAsset;
			if (file == null)
			{
				Debug.LogError("LanguageManager: no language file for " + languageCode);
				return;
			}
			texts.Clear();
			foreach (string line in file.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
			CurrentLanguage = languageCode;
			OnChangeLanguage?.Invoke(this);
		}

		public string GetTextValue(string key)
		{
			return texts.TryGetValue(key, out string value) ? value : null;
		}
	}
}
