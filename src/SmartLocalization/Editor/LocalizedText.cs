using UnityEngine;

using UnityEngine.UI;
using SmartLocalization;

namespace SmartLocalization.Editor
{
	/// <summary>
	/// Loads localized string based the localizedKey string on Awake() and on event OnChangeLanguage.
	/// Fetches a string from LanguageManager defined in localizedKey.
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class LocalizedText : MonoBehaviour 
	{
		private Text textObject;
		
		public string localizedKey = "INSERT_KEY_HERE";
		
		void Start()
		{
			textObject = GetComponent<Text>();
			
			// Get Instance of LanguageManager. Adds callback on change language event to fire OnChangeLanguage() and calls OnChangeLanguage() for initial loading.
			LanguageManager lm = LanguageManager.Instance;
			lm.OnChangeLanguage += OnChangeLanguage;	
			// Called once right after subscribing, so the text is filled at once rather than
			// waiting for a language change.
			OnChangeLanguage(lm);
		}
		
		void OnDestroy()
		{
			// HasInstance is checked first, so teardown does not go through Instance when no
			// manager exists.
			if(LanguageManager.HasInstance)
			{
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
			}
		}
		
		
		void OnChangeLanguage(LanguageManager languageManager)
		{
			// Reads from LanguageManager.Instance rather than from the argument passed in.
			textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);		
		}
	}
}
