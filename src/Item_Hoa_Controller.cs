/*
 * Raises the object until it is 0.338 above its start. Start records the target and starts a named
 * coroutine. Nam_MoveUp adds 0.01 every 0.005 s and stops once the target is reached.
 */
using UnityEngine;
using System.Collections;

public class Item_Hoa_Controller : MonoBehaviour {
	private float posY_Idle;
	// Use this for initialization
    void Awake()
    {

    }
	void Start () {
		posY_Idle = transform.localPosition.y + 0.338f;
		StartCoroutine (EncryptManager.getInstance ().decode("FgdeKi47LlwNFg=="));
	}
	
	// Update is called once per frame
	void Update () {
	}
	IEnumerator Nam_MoveUp(){
		float posAdd = 0.01f;
		while (true) {
			yield return new WaitForSeconds (0.005f);
            transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + posAdd, 0);

			if (transform.localPosition.y >= posY_Idle) {
				break;
			}
		}
	}
}
