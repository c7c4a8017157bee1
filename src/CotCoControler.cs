/*
 * Slides this object down on request: LaCo_MoveDown starts a coroutine by a decoded name, and
 * MoveDown lowers the local Y by 0.01 each step until it is at or below -1.
 */
using UnityEngine;
using System.Collections;

public class CotCoControler : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void LaCo_MoveDown() {
		
		StartCoroutine (EncryptManager.getInstance().decode("FQlFECc7L1c="));
	}
	
	IEnumerator MoveDown () {
		float posAdd = 0.01f;
		while(true) {
			
			yield return new WaitForSeconds (0.005f);

			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - posAdd, 0);
			
			if(transform.localPosition.y <= -1f) {
				break;
			}
		}
	}
}
