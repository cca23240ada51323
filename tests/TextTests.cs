/*
 * Checks the TextManager helpers. These set the speech timing profiles, keep the chosen language
 * in a global string variable and restore it at start, switch intercom conversation options, and
 * add a strike-through to text. Each test calls a helper and reads the result back from
 * KickStarter.speechManager, Options, GlobalVariables or the conversation option.
 */
using AC;
using Ralvanor;
using UnityEngine;
using Xunit;

public class TextTests : GameTest
{
	[Fact]
	public void SpeechTimingTakesTheSkipProfiles()
	{
		SpeechManager speech = KickStarter.speechManager;
		// Switching skip on and then off must leave exactly the off profile, whatever the on
		// profile set before.
		TextManager.switchSkipOn();
		TextManager.switchSkipOff();
		Assert.False(speech.allowSpeechSkipping);
		Assert.True(speech.endScrollBeforeSkip);
		Assert.Equal(1.5f, speech.minimumDisplayTime);
		Assert.Equal(0.08f, speech.screenTimeFactor);
		// The temporary hold raises the minimum display time to 3 s, and the reset brings it to 1
		// s.
		TextManager.endLetTextOnScreen();
		Assert.Equal(3f, speech.minimumDisplayTime);
		TextManager.endPutTextTimeToNormal();
		Assert.Equal(1f, speech.minimumDisplayTime);
		TextManager.switchSkipOn();
		Assert.True(speech.allowSpeechSkipping);
		Assert.Equal(75f, speech.textScrollSpeed);
		Assert.Equal(0.1f, speech.screenTimeFactor);
	}

	[Fact]
	public void LanguageIsStoredInGlobal11AndRestoredAtStart()
	{
		Options.SetLanguage(Constants.FRENCH);
		Assert.Equal("FR", TextManager.getLanguageSuffix());
		// The stored value is the two-letter suffix, here "FR".
		TextManager.switchLanguageVariable();
		Assert.Equal("FR", GlobalVariables.GetStringValue(Constants.LANGUAGE_ID));

		GlobalVariables.SetStringValue(Constants.LANGUAGE_ID, "DE");
		TextManager.setStartingLanguage();
		Assert.Equal(Constants.GERMAN, Options.GetLanguage());
	}

	[Fact]
	public void UnknownLanguageFallsBackToEnglishAndIsStoredByName()
	{
		Options.languages.Add("Italiano");
		Options.SetLanguage(5);
		// Id 5 has no suffix of its own, so it reports "EN". The variable still stores the
		// language name "Italiano".
		Assert.Equal("EN", TextManager.getLanguageSuffix());
		TextManager.switchLanguageVariable();
		Assert.Equal("Italiano", GlobalVariables.GetStringValue(Constants.LANGUAGE_ID));
		Assert.Equal(5, Options.GetLanguage());

		GlobalVariables.SetStringValue(Constants.LANGUAGE_ID, "XX");
		// An unknown stored code "XX" keeps the current language and writes its name back into the
		// variable.
		TextManager.setStartingLanguage();
		Assert.Equal("Italiano", GlobalVariables.GetStringValue(Constants.LANGUAGE_ID));
		Assert.Equal(5, Options.GetLanguage());
	}

	private static ButtonDialog Option(bool isOn)
	{
		ButtonDialog option = new ButtonDialog { ID = 4, isOn = isOn, hasBeenChosen = true };
		new GameObject("IntercomBasicQuestions").AddComponent<Conversation>().options.Add(option);
		return option;
	}

	[Fact]
	public void IntercomLinesFollowTheSwitchTypeAndCanBeMarkedUnspoken()
	{
		ButtonDialog option = Option(false);
		// OnForever turns the option on and locks it. Off turns it off and unlocks it. On turns it
		// on and leaves it unlocked.
		TextManager.ActivateIntercomLine(4, Constants.SwitchType.OnForever, true);
		Assert.True(option.isOn);
		Assert.True(option.isLocked);
		TextManager.ActivateIntercomLine(4, Constants.SwitchType.Off, false);
		Assert.False(option.isOn);
		Assert.False(option.isLocked);
		TextManager.ActivateIntercomLine(4, Constants.SwitchType.On, false);
		Assert.True(option.isOn);
		Assert.False(option.isLocked);

		// The option loses its chosen flag. A conversation name that does not exist is passed over
		// without an error.
		TextManager.MarkOptionAsUnspoken("IntercomBasicQuestions", 4);
		Assert.False(option.hasBeenChosen);
		TextManager.MarkOptionAsUnspoken("KarinTalk", 4);
	}

	[Fact]
	public void StrikeThroughFollowsEachCharacter()
	{
		// U+0336 is a combining overlay, added after every character of the input.
		Assert.Equal("a\u0336b\u0336", TextManager.strikeThrough("ab"));
	}
}
