/*
 * Runs the win popup. Start plays the KeoCo effect, blocks MainScene clicks and clears the shield,
 * and the buttons advance, replay or leave by loading scenes.
 */
using UnityEngine;

public class PopupWin : MonoBehaviour {
    public GameObject btn_Next;
    public GameObject lLevelMax;
    public GameObject effectWin;
    // Use this for initialization
    void Start () {
	    // Only a curLevel of exactly 11 hides btn_Next and shows lLevelMax.
	    if (GameContex.curLevel == 11)
	    {
            btn_Next.SetActive(false);
            lLevelMax.SetActive(true);
	    }
        GameContex.isShield = false;

        PriraDor.SoundManager.KeoCo();

        MainScene.Instance.isStopClick = true;


    }
	
	// Update is called once per frame
	void Update () {
	
	}


    public void ButtonNext()
    {
        PriraDor.SoundManager.PlayClickButton();
        // Copies nextLevel unchanged; this method does not advance nextLevel itself.
        GameContex.curLevel = GameContex.nextLevel;
        Application.LoadLevel(EncryptManager.getInstance().decode("FQdaGw=="));
    }

    public void ButtonRestart()
    {
        PriraDor.SoundManager.PlayClickButton();
        // Unlike the pause popup's restart, coin, score and power-ups are left as they are when
        // the scene reloads.
        Application.LoadLevel(EncryptManager.getInstance().decode("FQdaGw=="));
    }

    public void ButtonHome()
    {
        PriraDor.SoundManager.PlayClickButton();
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        Application.LoadLevel(EncryptManager.getInstance().decode("CgNSERo="));
    }

}
