/*
 * Drives the settings popup. Two PlayerPrefs integers, read by keys decoded through
 * EncryptManager, are flipped by MusicButton and SoundButton, and their values are mirrored as
 * sprite names on the first child of btn_music and btn_sound. SoundManager checks the key paired
 * with btn_sound before every effect, and PlayHomeBG reads both keys. For that reason each toggle
 * ends by calling PlayHomeBG, which starts or stops the background track.
 */
using UnityEngine;

public class PopupSetting : MonoBehaviour
{
    public GameObject btn_sound;
    public GameObject btn_music;
    // Use this for initialization
    void Start () {
       

        // An unset key reads as 0, which is not 1, so a fresh install shows the second sprite name
        // on each button.
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) == 1)
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("OhIeBgwhNhQ3AFU=");
        }
        else
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("OhIeBgwhNhQ3CA==");
        }

        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("FRNAHAACOVUtAw==")) == 1)
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("OhIeGBYnMVp1CVUT");
        }
        else
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("OhIeGBYnMVp1CV0=");
        }
    }

    public void MusicButton()
    {
        int number = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("FRNAHAACOVUtAw=="));
        // Any value other than 1, including the 0 of an unset key, becomes 1, and 1 becomes 2.
        // Starting from 0 the value goes 0 → 1 → 2 → 1, cycling between two states.
        if (number == 1)
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("FRNAHAACOVUtAw=="), 2);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("FRNAHAACOVUtAw=="), 1);
        }

        // The click depends only on the btn_sound key, not on the music value just written.
        PriraDor.SoundManager.PlayClickButton();
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("FRNAHAACOVUtAw==")) == 1)
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("OhIeGBYnMVp1CVUT");
        }
        else
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("OhIeGBYnMVp1CV0=");
        }

        // PlayHomeBG starts the track only when neither key is 1. Its isSoundHomeBG flag keeps
        // repeated toggles from restarting the track.
        PriraDor.SoundManager.PlayHomeBG();
    }

    public void SoundButton()
    {
        int number = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw=="));
        if (number == 1)
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw=="), 2);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw=="), 1);
        }

        // The click comes after the write, so it already obeys the new value: once this key is 1,
        // even this click is silent.
        PriraDor.SoundManager.PlayClickButton();
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) == 1)
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("OhIeBgwhNhQ3AFU=");
        }
        else
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("OhIeBgwhNhQ3CA==");
        }
        PriraDor.SoundManager.PlayHomeBG();
        // Logs number, which is the value read before the toggle, not the new one.
        Debug.Log(EncryptManager.getInstance().decode("MQhHJgwhNl14") + number);
    }

    public void BackButton()
    {
        PriraDor.SoundManager.PlayClickButton();
        // Only hides the popup. Nothing is saved here because each toggle has already written
        // PlayerPrefs.
        this.gameObject.SetActive(false);
    }

    public void MoreGameButton()
    {
    }

    public void ButtonInvFB() {
        PriraDor.SoundManager.PlayClickButton();
    }



}
