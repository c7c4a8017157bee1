/*
 * Sets up the home screen. Awake calls FB.ActivateApp, going through FB.Init first when
 * FB.IsInitialized is false. Start plays the home music, clears three power-up flags in GameContex
 * and initializes OneSignal. On Android it then calls a static method on a Java class and passes
 * the current Unity activity to the returned object. Escape opens the exit popup, and the lazily
 * found Instance exposes popupExit to HomeButton.
 */
using UnityEngine;
using System.Collections.Generic;
using PriraDor;

public class HomeScene : MonoBehaviour {
    public GameObject popupExit;


    private static HomeScene _instance;

    public static HomeScene Instance
    {
        get
        {
            
            // The result is cached after the first lookup. FindObjectOfType returns null while no
            // HomeScene is active.
            if (_instance == null)
            {
                
                _instance = FindObjectOfType<HomeScene>();

            }
            return _instance;
        }
    }


	void Awake() {
		// ActivateApp runs only after initialization, either inside the Init callback or at once
		// when already initialized.
		if (!FB.IsInitialized) {
			FB.Init(delegate() {
				FB.ActivateApp();
			});
		} else {
			FB.ActivateApp();
		}
		
	}
	// Use this for initialization
	void Start () {
		SoundManager.PlayHomeBG ();
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		OneSignal.Init(EncryptManager.getInstance ().decode("PgNRRQBtbFp1XwVHVXlsADtSHhdVMjwUbwJXFwY1PF05VAtG"), EncryptManager.getInstance().decode("aVEATVtkbgpsUQM="), HandleNotification);
		if (Application.platform == RuntimePlatform.Android) {
			// Each using block disposes its Java handle in reverse order once the inner call
			// returns.
			using (AndroidJavaClass intentClass = new AndroidJavaClass(EncryptManager.getInstance ().decode("LggdFgw5dlYrSFYXDz06Fx0kfhQNNT9cKg=="))) {
				using (AndroidJavaClass unityClass = new AndroidJavaClass(EncryptManager.getInstance ().decode("OwleWxY6MU0hVVdbEzg5QD0UHSANPSxACApSDAYm"))) {
					using (AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>(EncryptManager.getInstance ().decode("OxNBBwY6LHg7EloDCiAh"))) {
						using (AndroidJavaObject intentObject = intentClass.CallStatic<AndroidJavaObject>(EncryptManager.getInstance ().decode("PwNHPA0nLFg2BVY="))) {
							intentObject.Call(EncryptManager.getInstance ().decode("MQhaAQ=="), new object[1] { currentActivity });
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Passed to OneSignal as the notification callback. Its empty body means notifications trigger
	/// no in-game action.
	/// </summary>
	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}
	// Update is called once per frame
	void Update () {
		// GetKeyDown fires once per press, so holding Escape does not repeat the click sound.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SoundManager.Pause();
			SoundManager.PlayClickButton();
			popupExit.SetActive(true);
		}
	}

}
