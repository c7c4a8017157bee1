/*
 * Handles in-game buttons. Reset plays the click and loads a scene named by a decoded string.
 * Pause stops sound and, unless a stop is already active, shows the pause popup, hides the
 * movement buttons and freezes time.
 */
using UnityEngine;
using PriraDor;

public class MainButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	public void Btn_Reset (tk2dButton button_) {
		SoundManager.PlayClickButton ();
		Application.LoadLevel(EncryptManager.getInstance().decode("FQdaGw=="));
	}
	public void ButtonPause(){

        SoundManager.Pause();

		if (!MainScene.Instance.isStopClick) {
			MainScene.Instance.popupPause.SetActive (true);
			MainScene.Instance.moveButton_Parent.SetActive (false);
			MainScene.Instance.isStopClick =true;
			Time.timeScale =0;
		}
	}

}
