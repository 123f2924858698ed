/*
 * Applies saved settings when the settings screen starts. Sound and music toggles follow
 * UIController flags. The language comes from the device while levelOpen[0,1] is false. The shown
 * flag object and Localization.language then follow UIController.language. The constants ENG to SP
 * are the values 0 to 5 stored in UIController.language.
 */
using UnityEngine;

public class SMController : MonoBehaviour
{
    public UIToggle soundOn, soundOff;
    public UIToggle musicOn, musicOff;

    public GameObject langRu;
    public GameObject langEng;
    public GameObject langDe;
    public GameObject langFr;
    public GameObject langIt;
    public GameObject langSp;

    public const int ENG = 0;
    public const int RU = 1;
    public const int DE = 2;
    public const int FR = 3;
    public const int IT = 4;
    public const int SP = 5;

    void Start()
    {
        // A flag of 0 means off; any other value counts as on.
        if (UIController.isSound == 0) soundOff.value = true;
        else soundOn.value = true;

        if (UIController.isMusic == 0) musicOff.value = true;
        else musicOn.value = true;

        // All six flags are hidden first, so exactly one is active after the switch below, or none
        // if language holds a value outside 0 to 5.
        langEng.SetActive(false);
        langRu.SetActive(false);
        langDe.SetActive(false);
        langSp.SetActive(false);
        langFr.SetActive(false);
        langIt.SetActive(false);

        // Device detection only applies before the second level of the first page is opened; after
        // that the stored language is kept.
        if (!UIController.levelOpen[0, 1])
        {
            // Ukrainian maps to RU; any language without a case keeps the current language value.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.English:
                    UIController.language = ENG;
                    break;
                case SystemLanguage.Russian:
                    UIController.language = RU;
                    break;
                case SystemLanguage.Ukrainian:
                    UIController.language = RU;
                    break;
                case SystemLanguage.German:
                    UIController.language = DE;
                    break;
                case SystemLanguage.French:
                    UIController.language = FR;
                    break;
                case SystemLanguage.Italian:
                    UIController.language = IT;
                    break;
                case SystemLanguage.Spanish:
                    UIController.language = SP;
                    break;
            }
        }

        switch (UIController.language)
        {
            case ENG:
                langEng.SetActive(true);
                Localization.language = "English";
                break;
            case RU:
                langRu.SetActive(true);
                Localization.language = "Russian";
                break;
            case DE:
                langDe.SetActive(true);
                Localization.language = "DE";
                break;
            case FR:
                langFr.SetActive(true);
                Localization.language = "FT";
                break;
            case IT:
                langIt.SetActive(true);
                Localization.language = "IT";
                break;
            case SP:
                langSp.SetActive(true);
                Localization.language = "SP";
                break;
        }

        // Each controller is toggled only under its own combination of Enbaled() and saved flag;
        // otherwise it is left as it is.
        if (SoundController.Enbaled() && UIController.isSound != 0) SoundController.Toogle();
        if (!MusicController.Enbaled() && UIController.isMusic == 0) MusicController.Toogle();
    }
}
