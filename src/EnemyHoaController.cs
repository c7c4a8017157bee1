/*
 * Moves an enemy between its starting height and 0.98 units above it. About two thirds of
 * instances begin the cycle after a random delay of 0.1 to 3.5 s. Enemy_MoveUp and Enemy_MoveDown
 * step 0.008 units per wait until they reach their bound, then each starts another coroutine by a
 * decoded name. EnemyHoa_Die awards 300 points and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class EnemyHoaController : MonoBehaviour {
	
	private bool isRun;

	private float posDown;
	private float posUp;
	// Use this for initialization
	void Start () {
	
		posDown = transform.localPosition.y;
		
		posUp = posDown + 0.98f;
		
		// Integer Range(1, 16) yields 1 to 15, so randomInt runs from 0.1 to 1.5; the test below
		// passes for 10 of the 15 values.
		float randomInt = UnityEngine.Random.Range (1, 16) / 10f;
		
		// Range(1, 36) yields 1 to 35, giving a delay of 0.1 to 3.5 seconds.
		float randomTime = UnityEngine.Random.Range (1, 36) / 10f;
		

		if (randomInt <= 1) {
			
			StartCoroutine(Start_MoveUp_Fist(randomTime));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator Start_MoveUp_Fist (float time) {
		
		yield return new WaitForSeconds (time);
		
		StartCoroutine(EncryptManager.getInstance().decode("HQhWGBoLFVYuA2YF"));		
	}
	
	IEnumerator Start_MoveUp () {
		
		yield return new WaitForSeconds (2.68f);
		
		StartCoroutine(EncryptManager.getInstance().decode("HQhWGBoLFVYuA2YF"));		
	}
	
	IEnumerator Enemy_MoveUp () {
		float posAdd = 0.008f;
		
		while(true) {
			
			yield return new WaitForSeconds (0.01f);
			// 0.98 / 0.008 means about 123 steps, each at least one frame, to reach posUp.
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			
			if(transform.localPosition.y >= posUp) {
				
				StartCoroutine(EncryptManager.getInstance().decode("CxJSBxcLFVYuA3caFDo="));		
				
				break;
			}
		}
	}
	
	IEnumerator Start_MoveDown () {
		
		yield return new WaitForSeconds (2f);
		
		StartCoroutine(EncryptManager.getInstance().decode("HQhWGBoLFVYuA3caFDo="));		
	}
	
	IEnumerator Enemy_MoveDown () {
		
		float posAdd = 0.008f;
		
		while(true) {
			
			yield return new WaitForSeconds (0.01f);
			
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - posAdd, 0);
			
			if(transform.localPosition.y <= posDown) {
				
				StartCoroutine(EncryptManager.getInstance().decode("CxJSBxcLFVYuA2YF"));		
				
				break;
			}
		}
	}
	
	public void EnemyHoa_Die () {
		
		MainScene.Instance.InstanceTextScore(300, transform.position);
		
		Destroy (gameObject);
	}
}
