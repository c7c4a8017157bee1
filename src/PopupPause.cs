/*
 * Handles the pause popup's buttons. Each plays the click sound, then either resumes play or
 * rewrites the shared GameContex state and loads a scene. Restart puts back only the coin and
 * score that MainScene recorded at level start, while New Game resets lives, level and totals.
 */
using UnityEngine;

public class PopupPause : MonoBehaviour {
    

    // Use this for initialization
    void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonResume()
    {
        // Clicks and the movement buttons come back before the popup hides, and Time.timeScale
        // returns to 1 so physics and Time.deltaTime run again.
        MainScene.Instance.isStopClick = false;
        MainScene.Instance.moveButton_Parent.SetActive(true);
        PriraDor.SoundManager.PlayClickButton();

        this.gameObject.SetActive(false);
        Time.timeScale = 1.0f;
    }

    public void ButtonRestart()
    {
        PriraDor.SoundManager.PlayClickButton();
        // Lives and curLevel are kept; only coin, score and the three power-up flags return to
        // their start-of-level state.
        GameContex.numCoin = MainScene.Instance.numCoinStartLV;
        GameContex.numScore = MainScene.Instance.numScoreStartLV;
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        Application.LoadLevel(EncryptManager.getInstance().decode("FQdaGw=="));

    }

    public void ButtonNewGame()
    {
        PriraDor.SoundManager.PlayClickButton();
        // A new game starts at 6 lives on level 1, with nextLevel already 2. It loads the same
        // encoded scene as ButtonRestart.
        GameContex.numLifes = 6;
        GameContex.curLevel = 1;
        GameContex.nextLevel = 2;
        GameContex.numScore = 0;
        GameContex.numCoin = 0;
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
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
