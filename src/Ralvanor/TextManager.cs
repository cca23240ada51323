/*
 * Static helpers around the Adventure Creator speech manager, the language option and
 * conversations. Two presets set text scrolling, skipping and display times, and two methods
 * change only the minimum display time. The language methods map display names such as "Français"
 * to two-letter codes kept in a global string variable, and map those codes back. The conversation
 * helpers find a scene object by name and change an option's state or chosen flag.
 */
using AC;
using Ralvanor;
using UnityEngine;


namespace Ralvanor
{
	public class TextManager : MonoBehaviour
	{
		/// <summary>
		/// Skippable preset. Its minimumDisplayTime of 1 is the value endPutTextTimeToNormal
		/// restores.
		/// </summary>
		public static void switchSkipOn()
		{
			KickStarter.speechManager.endScrollBeforeSkip = true;
			KickStarter.speechManager.allowSpeechSkipping = true;
			KickStarter.speechManager.scrollingTextFactorsLength = true;
			KickStarter.speechManager.textScrollSpeed = 75.0f;
			KickStarter.speechManager.keepTextInBuffer = false;
			KickStarter.speechManager.minimumDisplayTime = 1;
			KickStarter.speechManager.screenTimeFactor = 0.1f;
		}
		/// <summary>
		/// Unlike switchSkipOn, this leaves endScrollBeforeSkip unchanged, with a longer minimum
		/// time (1.5) and a smaller length factor (0.08).
		/// </summary>
		public static void switchSkipOff()
		{
			KickStarter.speechManager.allowSpeechSkipping = false;
			KickStarter.speechManager.scrollingTextFactorsLength = true;
			KickStarter.speechManager.textScrollSpeed = 75.0f;
			KickStarter.speechManager.keepTextInBuffer = false;
			KickStarter.speechManager.minimumDisplayTime = 1.5f;
			KickStarter.speechManager.screenTimeFactor = 0.08f;
		}
		
		public static void endLetTextOnScreen()
		{
			// Raises the minimum display time to 3; endPutTextTimeToNormal sets it back to 1.
			KickStarter.speechManager.minimumDisplayTime = 3;
		}
		public static void endPutTextTimeToNormal()
		{
			KickStarter.speechManager.minimumDisplayTime = 1;
		}
		
		/// <summary>
		/// Unmatched names fall back to "EN": a language named "Italiano" gives "EN".
		/// </summary>
		public static string getLanguageSuffix()
		{
			string realLanguage = Options.GetLanguageName();
			string suffix = "EN";
			
			if(realLanguage == "Français") suffix = "FR";
			else if(realLanguage == "Deutsch") suffix = "DE";
			else if(realLanguage == "SP") suffix = "SP";
			else if(realLanguage == "English") suffix = "EN";
			
			return suffix;
		}
		
		public static void switchLanguageVariable()
		{
			string languageName;
			string gvarLanguage;
			// Known names are reapplied through Options.SetLanguage and stored as their code. An
			// unknown name is stored as it is, and an empty name stores "EN".
			if(Options.GetLanguageName() != "")
			{
				languageName = Options.GetLanguageName();
				if(languageName == "Français")
				{
					Options.SetLanguage(Constants.FRENCH);
					gvarLanguage = "FR";
				}
				else if(languageName == "Deutsch")
				{
					Options.SetLanguage(Constants.GERMAN);
					gvarLanguage = "DE";
				}
				else if(languageName == "SP")
				{
					Options.SetLanguage(Constants.SPANISH);
					gvarLanguage = "SP";
				}
				else if(languageName == "English")
				{
					Options.SetLanguage(Constants.ENGLISH);
					gvarLanguage = "EN";
				}
				else
				{
					gvarLanguage = Options.GetLanguageName();
				}
			}
			else
			{
				gvarLanguage = "EN";
			}
			
			GlobalVariables.SetStringValue(Constants.LANGUAGE_ID, gvarLanguage);
		}
		
		
		/// <summary>
		/// Reverse of switchLanguageVariable: a stored FR, DE, SP or EN code selects that language,
		/// and any other stored value is replaced by the current language name.
		/// </summary>
		public static void setStartingLanguage()
		{
			string previousLanguage = GlobalVariables.GetStringValue(Constants.LANGUAGE_ID);
			if(previousLanguage == "FR")
			{
				Options.SetLanguage(Constants.FRENCH);
			}
			else if(previousLanguage == "DE")
			{
				Options.SetLanguage(Constants.GERMAN);
			}
			else if(previousLanguage == "SP")
			{
				Options.SetLanguage(Constants.SPANISH);
			}
			else if(previousLanguage == "EN")
			{
				Options.SetLanguage(Constants.ENGLISH);
			}
			else
			{
				string gvarLanguage = Options.GetLanguageName();
				GlobalVariables.SetStringValue(Constants.LANGUAGE_ID, gvarLanguage);
			}
		}

		public static void ActivateIntercomLine(int lineID, Constants.SwitchType type, bool iconActivation)
		{
			bool interactionState=false;
			bool isPermanent = false;
			
			GameObject conversationObject = GameObject.Find("IntercomBasicQuestions");
			// If no object has this name, nothing changes.
			if(conversationObject != null)
			{
				Conversation conversation = conversationObject.GetComponent<Conversation>();
				// On and OnForever enable the option; any other type leaves interactionState false
				// and disables it.
				if(type == Constants.SwitchType.On || type == Constants.SwitchType.OnForever)
				{
					interactionState = true;
					ButtonDialog questionDialog = conversation.GetOptionWithID(lineID);
					// The blink action list runs only when iconActivation is set and the option
					// was off before this call.
					if (iconActivation && !(questionDialog.isOn))
					{
						AdvGame.RunActionListAsset((ActionListAsset)Resources.Load("MenuBlinkIntercom"));
					}
				}
	
				// The Forever types lock the option in its new state; On and plain off types do
				// not.
				if(type == Constants.SwitchType.OffForever || type == Constants.SwitchType.OnForever)
				{
					isPermanent = true;
				}
				
				conversation.SetOptionState(lineID, interactionState, isPermanent);
			}
		}

		public static void MarkOptionAsUnspoken(string conversationName, int lineID)
		{
			GameObject conversationObject = GameObject.Find(conversationName);
			if(conversationObject != null)
			{
				Conversation conversation = conversationObject.GetComponent<Conversation>();
				ButtonDialog questionDialog = conversation.GetOptionWithID(lineID);
			
				// Clears the chosen flag, so the option no longer counts as already picked.
				questionDialog.hasBeenChosen = false;
			}
			else
			{
				Debug.Log ("Conversation " + conversationName + " not found.");
			}
		}
		
		public static string strikeThrough(string wordToStrike)
		{
			string text = "";
			foreach (char c in wordToStrike)
			{
				// Appends the combining mark in the literal after every character, so "ab" becomes
				// four characters and each letter carries the mark.
				text = text + c + "̶";
			}
			
			return text;
		}
	}
}
