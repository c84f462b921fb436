/*
 * Maps a language index, as chosen in the language menu, to a short code string. Localization uses
 * the code twice: as the file name under the small-flags resource folder when drawing the flag,
 * and as the suffix of the selected-language analytics event. The indices must stay in step with
 * the row order of the translation file that Localization reads, since both use the same
 * selectedLanguage number.
 */
using UnityEngine;

public class FlagsValues : MonoBehaviour {

    /// <summary>
    /// Pure static lookup with no state, so it can be called without an instance even though the
    /// class is a MonoBehaviour.
    /// </summary>
    public static string SelectedLanguageToCountryCode(int selected)
    {
        // This initial value is always overwritten, because every path through the switch,
        // including default, assigns countryCode.
        string countryCode = "uk";
        switch (selected)
        {
            case 0:
                countryCode = "US"; //English
                break;
            case 1:
                countryCode = "USS"; //Spanish - US
                break;
            case 2:
                countryCode = "UK"; //English- UK
                break;
            case 3:
                countryCode = "AU"; //English-AU
                break;
            case 4:
                countryCode = "BD";	//Bangla
                break;
            case 5:
                countryCode = "BR"; //Br-Portuguese
                break;
            case 6:
                countryCode = "CAE"; //Ca - English
                break;
            case 7:
                countryCode = "CAF"; //Ca - French
                break;
            case 8:
                countryCode = "CN"; //Chinese
                break;
            case 9:
                countryCode = "DE"; //German
                break;
            case 10:
                countryCode = "ES"; //Spanish
                break;
            case 11:
                countryCode = "FR"; //French
                break;
            case 12:
                countryCode = "HI"; //Hindi
                break;
            case 13:
                countryCode = "ID"; //Indonesian
                break;
            case 14:
                countryCode = "IT"; //Italian
                break;
            case 15:
                countryCode = "JP"; //Japanese
                break;
            case 16:
                countryCode = "KR"; //Korean
                break;
            case 17:
                countryCode = "MX"; //Spanish - Mx
                break;
            case 18:
                countryCode = "MY"; //Malay
                break;
            case 19:
                countryCode = "PH"; //Filipino, tagalong
                break;
            case 20:
                countryCode = "PL"; //Polish
                break;
            case 21:
                countryCode = "PT"; //Portuguese
                break;
            case 22:
                countryCode = "RS"; //Serbian
                break;
            case 23:
                countryCode = "RU"; //Russian
                break;
            case 24:
                // Index 24 has no language comment here, but it is the index Localization.UpdateUI
                // runs through ArabicFixer, so it pairs with right-to-left text.
                countryCode = "SA"; 
                break;
            case 25:
                countryCode = "TH"; //Thai
                break;
            case 26:
                countryCode = "TR"; //Turkish
                break;
            case 27:
                countryCode = "VN"; //Vietnamese
                break;
            default:
                // Any index outside 0 to 27, including negatives, lands here and returns lowercase
                // "uk", a different string from the uppercase "UK" returned for index 2, so
                // resource lookups and event names see the two as distinct codes.
                countryCode = "uk"; //English -	UK
                break;
        }
        return countryCode;
    }
}
