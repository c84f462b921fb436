/*
 * Applies the chosen language to every menu text of the main UI. Awake restores the saved index
 * from PlayerPrefs and calls UpdateUI; a language button calls OnClicked, which derives the index
 * from the button's name, calls UpdateUI, then redraws the flag. UpdateUI reads one
 * semicolon-separated row of a translation text asset, sets the fonts through SetFont, fills the
 * Text fields, saves the index, reshapes the texts for index 24 with ArabicFixer and logs an
 * analytics event. The static selectedLanguage is the shared state that every step reads, and
 * FlagsValues turns it into a code.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ArabicSupport;

public class Localization : MonoBehaviour {

	/// <summary>
	/// Reloaded from Resources on every UpdateUI call, so the field only holds the most recently
	/// loaded asset.
	/// </summary>
	TextAsset languages;
	TextAsset hintInfo;
	/// <summary>
	/// Static, so every Localization instance and any other class see the same index; it is also
	/// what UpdateUI stores under the "SelectedLanguage" PlayerPrefs key.
	/// </summary>
	public static int selectedLanguage = 0;
	/// <summary>
	/// Rows of the translation file; row 0 is skipped, so language n reads row n + 1.
	/// </summary>
	string[] translation;

    /// <summary>
    /// Target texture that SetFlagTexture writes into; it must be readable for SetPixels to work.
    /// </summary>
    public Texture2D flagTextOrg;
	public Font bangla;
	public Font hindi;
	public Font regular;
    public Text gameTitleText;
    public Text gameTitleText1;
    public Text gameTitleTextQuit;
    public Text gameLeaveText;
    public Text languageText;
    public Text shopText;
    public Text equipmentText;
    public Text equipmentText1;
    public Text equModeText;
    public Text infoText;
    public Text quitGameText;
    public Text modeText;
    public Text optionsText;
    public Text onePlayerText;
    public Text twoPlayersText;
    public Text tilt;
    public Text musicVolume;
    public Text sfxVolume;
    public Text autoScoreboard;
    public Text onePoint;
    public Text twoPoints;
    public Text threePoints;
    public Text missed;

    private void Awake()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so a first run starts on language
        // 0.
        selectedLanguage = PlayerPrefs.GetInt("SelectedLanguage");
        UpdateUI(selectedLanguage);
    }

    public void OnClicked(Button button)
    {
        string btnName = button.name;
        // Drops the first six characters of the button name and keeps the rest as the number, so
        // the buttons must be named with a six-character prefix followed by a digit string.
        btnName = btnName.Substring(6);
        selectedLanguage = int.Parse(btnName);
        // Button numbers start at 1 while language indices start at 0, so a button ending in "3"
        // selects index 2.
        selectedLanguage--;
        UpdateUI(selectedLanguage);
        // Runs after UpdateUI so the flag matches the index UpdateUI has just stored.
        SetFlagTexture();
    }

    void SetFlagTexture()
    {
        // Resources.Load returns null when no asset has this name, and the next line then fails
        // with a null reference.
        Texture2D flagTex = Resources.Load<Texture2D>("Sprites/Flags/Small/" + FlagsValues.SelectedLanguageToCountryCode(selectedLanguage));

        // Copies the 128 by 65 block at the bottom-left corner of the small flag into the target
        // texture starting at x 64, y 159, so the small flags must be at least that large.
        flagTextOrg.SetPixels(64, 159, 128, 65, flagTex.GetPixels(0, 0, 128, 65));
        // SetPixels only changes the CPU copy; Apply is needed for the new pixels to show on
        // screen.
        flagTextOrg.Apply();

        flagTex = null;

    }

    public void UpdateUI(int selectedLang)
	{
		selectedLanguage = selectedLang;

		// Any failure in this block, such as a missing asset, a missing row or a row with fewer
		// than 20 fields, is silently swallowed; texts assigned before the failing line keep their
		// new values and the rest keep the old ones.
		try{
			languages = Resources.Load<TextAsset>("Localization/Language/languages");
			// Splitting only on carriage return leaves a leading line feed on later rows if the
			// file uses CRLF endings; that character falls into field 0, which is never shown.
			translation = languages.text.Split(new char[]{'\r'});
			string[] fields = translation[selectedLanguage +1].Split(new char[]{';'});

			// Fonts are switched before any text is assigned, so the glyphs are rendered in the
			// font that can draw them.
			SetFont (selectedLanguage);
			string gameTitleTxt = fields [1];

			// A '#' in the title field marks a line break, so one field can hold a two-line title.
			if (gameTitleTxt.Contains ("#")) {
				gameTitleTxt = gameTitleTxt.Replace ("#", "\r\n");
			}
			gameTitleText.text = gameTitleTxt;
            gameTitleText1.text = gameTitleTxt;
			gameTitleTextQuit.text = gameTitleText.text;
			languageText.text = fields [2];
			shopText.text = fields [3];
			equipmentText.text = fields [4];
			// Field 4 feeds three texts, so the equipment heading and the equipment mode label
			// always read the same.
			equModeText.text = fields [4];
			equipmentText1.text = fields [4];
			infoText.text = fields [5];
			quitGameText.text = fields [6];
			modeText.text = fields [7];
			optionsText.text = fields [8];
			onePlayerText.text = fields [9];
			twoPlayersText.text = fields [10];
			tilt.text = fields [11];
			musicVolume.text = fields [12];
			sfxVolume.text = fields [13];
			autoScoreboard.text = fields [14];
			gameLeaveText.text = fields [15];
			onePoint.text = fields [16];
			twoPoints.text = fields [17];
			threePoints.text = fields [18];
			missed.text = fields [19];
		}catch{

		}

		// Runs even when loading failed, so the index is saved regardless of whether the texts
		// changed.
		Resources.UnloadUnusedAssets ();
		PlayerPrefs.SetInt ("SelectedLanguage", selectedLanguage);
		PlayerPrefs.Save ();

        //for arabic language
        if (selectedLanguage == 24) 
        {
            // Arabic shaping runs after all texts are filled and only for index 24; the quit title
            // is copied from the already fixed title instead of being fixed a second time.
            gameTitleText.text = ArabicFixer.Fix(gameTitleText.text, true);
            gameTitleText1.text = ArabicFixer.Fix(gameTitleText1.text, true);
            gameTitleTextQuit.text = gameTitleText.text;
            languageText.text = ArabicFixer.Fix(languageText.text, true);
            shopText.text = ArabicFixer.Fix(shopText.text, true);
            equipmentText.text = ArabicFixer.Fix(equipmentText.text, true);
            equipmentText1.text = ArabicFixer.Fix(equipmentText1.text, true);
            equModeText.text = ArabicFixer.Fix(equModeText.text, true);
            infoText.text = ArabicFixer.Fix(infoText.text, true);
            quitGameText.text = ArabicFixer.Fix(quitGameText.text, true);
            modeText.text = ArabicFixer.Fix(modeText.text, true);
            optionsText.text = ArabicFixer.Fix(optionsText.text, true);
            onePlayerText.text = ArabicFixer.Fix(onePlayerText.text, true);
            twoPlayersText.text = ArabicFixer.Fix(twoPlayersText.text, true);
            tilt.text = ArabicFixer.Fix(tilt.text, true);
            musicVolume.text = ArabicFixer.Fix(musicVolume.text, true);
            sfxVolume.text = ArabicFixer.Fix(sfxVolume.text, true);
            autoScoreboard.text = ArabicFixer.Fix(autoScoreboard.text, true);
            gameLeaveText.text = ArabicFixer.Fix(gameLeaveText.text, true);
            onePoint.text = ArabicFixer.Fix(onePoint.text, true);
            twoPoints.text = ArabicFixer.Fix(twoPoints.text, true);
            threePoints.text = ArabicFixer.Fix(threePoints.text, true);
            missed.text = ArabicFixer.Fix(missed.text, true);
        }

        Debug.Log ("SELECTED LANGUAGE: " + selectedLanguage);

        // GameManager.instance must already exist when this runs, including during Awake; only the
        // Firebase handle is null-checked.
        if (GameManager.instance.GetFirebase() != null)
            GameManager.instance.GetFirebase().LogFirebaseEvent("SELECTED_LANGUAGE_"+FlagsValues.SelectedLanguageToCountryCode(selectedLanguage));
    }

	public string Reverse( string text )
	{
		// Null input returns null; otherwise the UTF-16 characters come back in reverse order.
		if( text == null ) return null;
		
		char[] array = text.ToCharArray();
		Array.Reverse( array );
		return new String( array );
	}


	public void SetFont(int selectedLaguage)
	{

		// Index 12 gets the hindi font, index 4 the bangla font and every other index the regular
		// font; the point and missed texts are not reassigned here.
		switch(selectedLaguage)
		{
            //absolutely need to select correct font for these language, as they have special charecters.
		case 12:
            gameTitleText.font = hindi;
            gameTitleText1.font = hindi;
            gameTitleTextQuit.font = hindi;
            gameLeaveText.font = hindi;
            languageText.font = hindi;
            shopText.font = hindi;
            infoText.font = hindi;
            quitGameText.font = hindi;

            gameTitleText.font = hindi;
            gameTitleText1.font = hindi;
            languageText.font = hindi;
            shopText.font = hindi;
            equipmentText.font = hindi;
            equModeText.font = hindi;
            infoText.font = hindi;
            quitGameText.font = hindi;
            modeText.font = hindi;
            optionsText.font = hindi;
            onePlayerText.font = hindi;
            twoPlayersText.font = hindi;
            tilt.font = hindi;
            musicVolume.font = hindi;
            sfxVolume.font = hindi;
            autoScoreboard.font = hindi;
            gameLeaveText.font = hindi;
			break;

		case 4:	//Bangla
            gameTitleText.font = bangla;
            gameTitleText1.font = bangla;
            gameTitleTextQuit.font = bangla;
            gameLeaveText.font = bangla;
            languageText.font = bangla;
            shopText.font = bangla;
            infoText.font = bangla;
            quitGameText.font = bangla;

            gameTitleText.font = bangla;
            gameTitleText1.font = bangla;
            languageText.font = bangla;
            shopText.font = bangla;
            equipmentText.font = bangla;
            equModeText.font = bangla;
            infoText.font = bangla;
            quitGameText.font = bangla;
            modeText.font = bangla;
            optionsText.font = bangla;
            onePlayerText.font = bangla;
            twoPlayersText.font = bangla;
            tilt.font = bangla;
            musicVolume.font = bangla;
            sfxVolume.font = bangla;
            autoScoreboard.font = bangla;
            gameLeaveText.font = bangla;
			break;
		default:
            gameTitleText.font = regular;
            gameTitleText1.font = regular;
            gameTitleTextQuit.font = regular;
            gameLeaveText.font = regular;
            languageText.font = regular;
            shopText.font = regular;
            
            infoText.font = regular;
            quitGameText.font = regular;

            gameTitleText.font = regular;
            gameTitleText1.font = regular;
            languageText.font = regular;
            shopText.font = regular;
            equipmentText.font = regular;
            equModeText.font = regular;
            infoText.font = regular;
            quitGameText.font = regular;
            modeText.font = regular;
            optionsText.font = regular;
            onePlayerText.font = regular;
            twoPlayersText.font = regular;
            tilt.font = regular;
            musicVolume.font = regular;
            sfxVolume.font = regular;
            autoScoreboard.font = regular;
            gameLeaveText.font = regular;
			break;
		}
    }

    private string ChangeHindiGlyph(string originalText)
    {
        // Splits on single spaces only, and rejoins with single spaces, so the spacing of the
        // input is kept.
        string[] words = originalText.Split(new char[]{' '});

        for(int i =0; i < words.Length; i++)
        {
            if (words[i].Contains("ि"))
            {
                char[] ch = words[i].ToCharArray();

                // Stops before the last character, so a vowel sign in the final position of a word
                // is left where it is.
                for (int j = 0; j < ch.Length -1;j++)
                {
                    // Swaps the vowel sign with the character before it, moving it one place
                    // earlier; for characters a, sign, b the result is sign, a, b.
                    if (ch[j] == 'ि') //2367
                    {
                        ch[j] = ch[j - 1];
                        ch[j - 1] = 'ि';
                    }
                }
                words[i] = new string(ch);
            }
        }

        originalText = string.Join(" ", words);

        return originalText;
    }
}
