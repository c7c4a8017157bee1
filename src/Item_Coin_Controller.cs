/*
 * Animates a popped coin or score text. Start records a peak height above the starting local Y and
 * starts a coroutine named by a decoded string, picked by typeItem. Each movement coroutine also
 * starts a second named coroutine. It then steps the position every 0.01 s, reverses at the peak
 * and destroys the object a fixed drop below it.
 */
using UnityEngine;
using System.Collections;

public class Item_Coin_Controller : MonoBehaviour {
    public TypeItem typeItem;
    /// <summary>
    /// Peak local Y values: 1.6 above the start for coins and 1.2 for score text.
    /// </summary>
    private float posY_CoinMax,posY_ScoreTextMax;

	private Transform gameObj_trans;
	void Start () {
		gameObj_trans= gameObject.transform;
		posY_CoinMax = gameObj_trans.localPosition.y+1.6f;
		posY_ScoreTextMax = gameObj_trans.localPosition.y+1.2f;

        if(typeItem == TypeItem.coin)
        {
            StartCoroutine (EncryptManager.getInstance ().decode("GwlaGyo6K3Q3EFY="));
        }
        else if(typeItem == TypeItem.text)
        {
			StartCoroutine (EncryptManager.getInstance ().decode("DANLATA3N0s9L10GLjsuXA=="));
        }


	}
    IEnumerator TextScoreInsMove()
    {
        float posAdd = 0.038f;

		StartCoroutine (EncryptManager.getInstance ().decode("Gw5SGwQxF0s8A0E5Ai09Sw=="));
        while(true)
        {
            yield return new WaitForSeconds(0.01f);
            gameObj_trans.localPosition = new Vector3(gameObj_trans.localPosition.x, gameObj_trans.localPosition.y+posAdd, 0);

            // At the peak the step becomes -0.01. Starting at y=0, the peak is 1.2 and the object
            // is destroyed at or below 1.144.
            if (gameObj_trans.localPosition.y >= posY_ScoreTextMax)
            {
                posAdd = -0.01f;
            }
            // The posAdd < 0 test keeps the object alive on the way up, while y is still below
            // this threshold.
            if (gameObj_trans.localPosition.y <= posY_ScoreTextMax - 0.056f && posAdd <0)
            {
                Destroy(gameObject);
				break;
            }
        }
    }
	IEnumerator CoinInsMove () {
		float posAdd = 0.08f;

		StartCoroutine (EncryptManager.getInstance ().decode("Gw5SGwQxF0s8A0E5Ai09Sw=="));
		while (true) {
			yield return new WaitForSeconds (0.01f);
			gameObj_trans.localPosition = new Vector3 (gameObj_trans.localPosition.x, gameObj_trans.localPosition.y + posAdd, 0);

			// Coins fall faster and farther. Starting at y=0, the step turns to -0.068 at 1.6 and
			// the coin is destroyed at or below 0.94.
			if (gameObj_trans.localPosition.y >= posY_CoinMax) {
				posAdd = -0.068f;
			}
			if (gameObj_trans.localPosition.y <= posY_CoinMax - 0.66f && posAdd <0) {
				Destroy (gameObject);
				break;
			}
		}
	}
	/// <summary>
	/// After 0.06 s, sets SortingOrder to 5 on the tk2d component that matches typeItem. Other
	/// types are left unchanged.
	/// </summary>
	IEnumerator ChangeOrderLayer(){
		yield return new WaitForSeconds (0.06f);
        if (typeItem == TypeItem.coin)
        {
            gameObject.GetComponent<tk2dSprite>().SortingOrder = 5;
        }
        else if (typeItem == TypeItem.text)
        {
            gameObject.GetComponent<tk2dTextMesh>().SortingOrder = 5;
        }

       
    }
}
