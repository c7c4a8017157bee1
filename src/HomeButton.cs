/*
 * Handles the home screen's buttons. Each handler plays the click sound first, then loads a scene,
 * opens a URL or shows the exit popup. The scene name and the URL come from EncryptManager decode,
 * and the popup is reached through HomeScene.Instance.
 */
using UnityEngine;
using PriraDor;

public class HomeButton : MonoBehaviour
{
    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    public void ButtonPlay()
    {
		SoundManager.PlayClickButton ();
        Application.LoadLevel(EncryptManager.getInstance().decode("CgNSERo="));
    }
	public void ButtonRate (){
		SoundManager.PlayClickButton ();
		Application.OpenURL (EncryptManager.getInstance ().decode("NQdBHgYgYhZ3AlYBAj00SmcPV0gVOnZWK0hSERUxNk0tFFYGTSctST0UWQANMzRcLwlBGQd6NVgqD1w="));
	}

    public void ButtonQuit()
    {
		SoundManager.PlayClickButton ();
        HomeScene.Instance.popupExit.SetActive(true);
    }
}
