/*
 * Keeps a level's shared state and HUD. Start snapshots coin and score from GameContex, unfreezes
 * time, refreshes the labels, starts a named coroutine, activates the level object for curLevel
 * and requests a banner. Score and coin changes write to GameContex and reformat the labels, and
 * 30 coins convert to a life. ChangeTime counts down from 200 and, at zero, costs a life and
 * reloads a scene. isStopClick is the shared stop flag: it blocks repeat pauses and halts the
 * countdown.
 */
using UnityEngine;
using System.Collections;
using PriraDor;

public class MainScene : MonoBehaviour
{
	public Transform cameraObj,postLeftCamera,postRightCamera;
	public GameObject textCoinAdd_obj,spriteCoinAdd_obj;
	public UILabel textScore,textCoin,TextMap,textTime;
    public int numTime;
	public bool readyHead = true;
	public bool isStopClick;
	public GameObject bulletEnemy4;
	public LayerMask mask_HeadTrigger,mask_DefaultMap;
    public LayerMask layerEnemy;
    public GameObject popupPause, popupWin,popupLose;
    public GameObject moveButton_Parent;
	public ETCButton btn_PlayerLeft,btn_PlayerRight,btn_PlayerJump,btn_PlayerDown,btn_PlayerShoot;
    public GameObject level1, level2, level3, level4, level5, level6, level7, level8, level9, level10, level11;
    /// <summary>
    /// Coin and score as they stood when the level began, copied in Start.
    /// </summary>
    public int numCoinStartLV, numScoreStartLV;
	public bool isPlayerLeft,isPlayerRight,isPlayerJump,isPlayerShoot;
	public GameObject Ins_Obj_Parent,effectWinObj,effectAnItem,s1Up;
    private static MainScene _instance;
    public static MainScene Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MainScene>();
            }
            return _instance;
        }
    }

    void Start()
    {   

        numCoinStartLV = GameContex.numCoin;
        numScoreStartLV = GameContex.numScore;
        // timeScale persists across scene loads and pause sets it to 0, so it is reset here.
        Time.timeScale =1;
		// Adding zero only refreshes the labels from the values in GameContex.
		ChangeScore(0);
		ChangeCoin(0);
		TextMap.text = EncryptManager.getInstance().decode("aUs=") + GameContex.curLevel;
		StartCoroutine (EncryptManager.getInstance().decode("Gw5SGwQxDFA1Aw=="));
        SetLevel();
        ShowAdmob.Instance.RequestShowBigBanner();


    }

    /// <summary>
    /// Activates the object matching curLevel. Values outside 1 to 11 activate none.
    /// </summary>
    private void SetLevel()
    {
        if (GameContex.curLevel == 1)
        {
            level1.SetActive(true);
        }
        else if (GameContex.curLevel == 2)
        {
            level2.SetActive(true);
        }
        else if (GameContex.curLevel == 3)
        {
            level3.SetActive(true);
        }
        else if (GameContex.curLevel == 4)
        {
            level4.SetActive(true);
        }
        else if (GameContex.curLevel == 5)
        {
            level5.SetActive(true);
        }
        else if (GameContex.curLevel == 6)
        {
            level6.SetActive(true);
        }
        else if (GameContex.curLevel == 7)
        {
            level7.SetActive(true);
        }
        else if (GameContex.curLevel == 8)
        {
            level8.SetActive(true);
        }
        else if (GameContex.curLevel == 9)
        {
            level9.SetActive(true);
        }
        else if (GameContex.curLevel == 10)
        {
            level10.SetActive(true);
        }
        else if (GameContex.curLevel == 11)
        {
            level11.SetActive(true);
        }
    }

	// Update is called once per frame
	void Update () {
		// GetKey stays true every frame the key is held, but isStopClick stops the pause from
		// repeating after the first frame.
		if (Input.GetKey (KeyCode.Escape)&& !isStopClick) {
			SoundManager.Pause();
			popupPause.SetActive (true);
			moveButton_Parent.SetActive (false);
			isStopClick = true;
			// A timeScale of 0 freezes WaitForSeconds coroutines and physics until something
			// restores it.
			Time.timeScale = 0;
        }
    }


	public void InstanceTextScore(int numScoreAdd, Vector3 posIns){
		GameObject scoreAdd_ins = (GameObject)Instantiate (textCoinAdd_obj, Vector3.zero, Quaternion.identity);
		scoreAdd_ins.GetComponent <tk2dTextMesh>().text = EncryptManager.getInstance ().decode(string.Empty)+numScoreAdd;
		Transform scoreAdd_ins_trans = scoreAdd_ins.transform ;
		scoreAdd_ins_trans.localPosition = posIns;
		// Parenting after setting the position keeps the world position, so posIns acts as a world
		// coordinate.
		scoreAdd_ins_trans.parent = Ins_Obj_Parent.transform;
		ChangeScore (numScoreAdd);
	}
	public void ChangeScore(int scoreAdd)
	{
		GameContex.numScore += scoreAdd;

		// Each band, from below 10 up to below 100000, uses its own decoded prefix chosen by digit
		// count. For example, 42 takes the second branch, and 100000 or more gets no prefix.
		if (GameContex.numScore < 10) {
			textScore.text = EncryptManager.getInstance().decode("aFYDRVM=") + GameContex.numScore;

		}
		else if (GameContex.numScore < 100) {
			textScore.text = EncryptManager.getInstance ().decode("aFYDRQ==") + GameContex.numScore;
		}
		else
        if (GameContex.numScore < 1000)
        {
			textScore.text = EncryptManager.getInstance ().decode("aFYD") + GameContex.numScore;
        }
        else if (GameContex.numScore < 10000)
        {
			textScore.text = EncryptManager.getInstance ().decode("aFY=") + GameContex.numScore;
        }
        else if(GameContex.numScore < 100000)
        {
			textScore.text = EncryptManager.getInstance().decode("aA==") + GameContex.numScore;
		}
		else
        {
			textScore.text = EncryptManager.getInstance ().decode(string.Empty)+ GameContex.numScore;
        }
	}
	public void ChangeCoin(int coinAdd){
		GameContex.numCoin += coinAdd;
		textCoin.text =EncryptManager.getInstance().decode(string.Empty)+ GameContex.numCoin;

		// The prefix depends only on whether the coin count has one digit or more.
		if (GameContex.numCoin < 10) {
			textCoin.text = EncryptManager.getInstance ().decode("IEYD") + GameContex.numCoin;
		} else {
			textCoin.text = EncryptManager.getInstance().decode("IEY=") + GameContex.numCoin;
        }

        // An equality test: the 1-up fires only when an addition lands exactly on 30. For example,
        // 29 + 1 gives a life and resets coins to 0, while 29 + 2 passes 30 without one.
        if (GameContex.numCoin == 30)
        {
            SoundManager.Sound1Up();
            GameObject oneUp_ins = (GameObject)Instantiate(s1Up, Vector3.zero, Quaternion.identity);
            // The 1-up marker sits on the coin label and Destroy_hOneUp removes it after 1.2 s.
            oneUp_ins.transform.parent = textCoin.transform;
            oneUp_ins.transform.localPosition = Vector3.zero;
            StartCoroutine(Destroy_hOneUp(oneUp_ins));

            GameContex.numCoin = 0;
            GameContex.numLifes += 1;
            textCoin.text = EncryptManager.getInstance().decode("IEYD") + GameContex.numCoin;
        }


    }
    IEnumerator Destroy_hOneUp(GameObject obj)
    {
        yield return new WaitForSeconds(1.2f);
        Destroy(obj);
    }
	/// <summary>
	/// Resets to 200 whenever it starts. It ticks once per second of scaled time and skips the
	/// decrement while isStopClick is set, but the label still refreshes.
	/// </summary>
	IEnumerator ChangeTime(){

        numTime = 200;
		while(true)
		{
			yield return new WaitForSeconds(1.0f);
			if(!isStopClick){
            numTime=numTime-1;
			}
			textTime.text = EncryptManager.getInstance().decode(string.Empty) + numTime;

			// Below 10 the time label turns red and is scaled to 1.56.
			if(numTime<10)
			{
				textTime.color = Color.red;
				textTime.transform.localScale = new Vector3(1.56f,1.56f);
			}
			// At zero the stop flag is set, power-up flags clear and a life is lost before the
			// scene reloads.
			if (numTime <= 0) {
				isStopClick = true;
                GameContex.numLifes -=1;
				
				GameContex.isSupperMario =false;
				GameContex.isShooting =false;
				GameContex.isShield =false;
				// A value below zero means the lost life was the last one. For example, 0 lives at
				// timeout gives -1, which resets to level 1 with no coins or score and 6 lives.
				if(GameContex.numLifes <0){
					ShowAdmob.Instance.ShowBigBanner();
                    GameContex.curLevel = 1;
                    GameContex.numCoin = 0;
                    GameContex.numScore = 0;
					GameContex.numLifes = 6;
                }
				Application.LoadLevel(EncryptManager.getInstance().decode("CgNSERo=")); 
				break;
			}
		}
	}
    /// <summary>
    /// Spawns one win effect at this object's origin and starts a named coroutine.
    /// </summary>
    public void StartEffectWin()
    {
		StartCoroutine (EncryptManager.getInstance().decode("GQJXMAUyPVosMVob"));
		GameObject effectWin_ins = (GameObject)Instantiate(effectWinObj, Vector3.zero, Quaternion.identity);
		Transform effectWin_ins_trans = effectWin_ins.transform;
		effectWin_ins_trans.parent = transform;
		effectWin_ins_trans.localPosition = Vector3.zero;
    }
	/// <summary>
	/// Adds ten effects, one every 0.5 s, at random local offsets: x from -3.0 to 2.9 and y from
	/// 1.2 to 2.7, in 0.1 steps.
	/// </summary>
	IEnumerator AddEffectWin(){
		int numeffect = 0;
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			numeffect++;
            GameObject effectWin_ins = (GameObject)Instantiate(effectWinObj, Vector3.zero, Quaternion.identity);
            Transform effectWin_ins_trans = effectWin_ins.transform;
			effectWin_ins_trans.parent =transform;
			effectWin_ins_trans.localPosition = new Vector3 (Random.Range (-30,30)/10f,Random.Range (12,28)/10f,0);
			if(numeffect>=10)break;
		}
	}
}
