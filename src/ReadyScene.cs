/*
 * Shows the screen that comes before a level. Start fills the centre and top labels from
 * GameContex, formats score and coin with prefixes chosen by their size, and may show one
 * interstitial through ShowAdmob. Play loads the scene that the pause and win popups reload, while
 * Back or Escape loads a different one.
 */
using UnityEngine;

public class ReadyScene : MonoBehaviour {
    public UILabel numLifeCenter;
    public UILabel numLevelCenter;

    public UILabel numLevelTop;
    public UILabel numScoreTop;
    public UILabel numCoinTop;
   
    private static ReadyScene _instance;
    /// <summary>
    /// Caches the first ReadyScene found in the loaded scene; the result is null while none exists.
    /// </summary>
    public static ReadyScene Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ReadyScene>();
            }
            return _instance;
        }
    }

    // Use this for initialization
    void Start () {

        //number lifes start
        numLifeCenter.text = EncryptManager.getInstance().decode("IEY=") + GameContex.numLifes;

        //number level
        numLevelCenter.text = EncryptManager.getInstance().decode("aUs=") + GameContex.curLevel;
        //top
        numLevelTop.text = EncryptManager.getInstance().decode("aUs=") + GameContex.curLevel;
        ChangeCoin();
        SetScore(GameContex.numScore);

        // The flag is cleared after showing, so the ad appears only once until something sets the
        // flag again.
        if(GameContex.admodShowReadyScene)
        {
             ShowAdmob.Instance.ShowBigBanner();
             GameContex.admodShowReadyScene = false;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // GetKey is true on every frame the key is held; it leads to the same scene as ButtonBack.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(EncryptManager.getInstance().decode("EAleEA=="));
        }
    }

    public void ButtonPlay()
    {
        PriraDor.SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("FQdaGw=="));
    }
    public void ButtonBack()
    {
        PriraDor.SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("EAleEA=="));
    }

    public void SetScore(int Score)
    {
        // Picks a decoded prefix by digit count so the label keeps a fixed layout. For example, 7
        // takes the first branch, 42 the second, 1234 the fourth, and 100000 or more the last.
        // Negative scores also land in the first branch.
        if (Score < 10)
        {
            numScoreTop.text =EncryptManager.getInstance().decode("aFYDRVM=")+ Score;
        }
        else if (Score < 100)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("aFYDRQ==") + Score;
        }
        else if (Score < 1000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("aFYD")+ Score;
        }
        else if (Score < 10000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("aFY=") + Score;
        }
        else if (Score < 100000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("aA==") + Score;
        }
        else
        {
            numScoreTop.text = EncryptManager.getInstance().decode(string.Empty) + Score;
        }

    }

    public void ChangeCoin()
    {
        // Values below 10 get a different prefix from the rest: 5 uses the first branch, 12 the
        // second.
        if (GameContex.numCoin < 10)
        {
            numCoinTop.text =EncryptManager.getInstance().decode("IEYD")+ GameContex.numCoin;
        }
        else
        {
            numCoinTop.text = EncryptManager.getInstance().decode("IEY=") + GameContex.numCoin;
        }
    }
}
