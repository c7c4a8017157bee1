using UnityEngine;
using System.Collections;

public class BulletEnemy_Controller : MonoBehaviour {
	
	private Transform tranform_Cache;
	private float pos_BulletEnemyOutX; 
	
	void Awake() {

		tranform_Cache = gameObject.transform;		
	}
	
	void Start () {
		
		StartCoroutine (EncryptManager.getInstance().decode("HANAARE7IW4wA106FiA="));
	}
	void Update () {
		

		// Translate works in local space by default, so the left direction follows the bullet's
		// rotation; the speed is 1.56 units per second at any frame rate.
		tranform_Cache.Translate(Vector3.left * 1.56f * Time.deltaTime);
		RaycastHit2D rayHit = Physics2D.Linecast (new Vector2(transform.position.x, transform.position.y + 0.028f), new Vector2(transform.position.x,  transform.position.y - 0.028f), MainScene.Instance.mask_DefaultMap);
					
		if (rayHit && rayHit.collider != null ) {
			Destroy (gameObject);
		}
		
		Debug.DrawLine(new Vector2(transform.position.x, transform.position.y + 0.028f), new Vector2(transform.position.x,  transform.position.y - 0.028f), Color.green);
	}

	IEnumerator DestroyWhenOut() {
		
		while(true) {
			
			yield return new WaitForSeconds (3.6f);
			
			// For example, a left marker at -3 and a camera at 10 give 2.62, so a bullet at x 2.5
			// is destroyed.
			pos_BulletEnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
			
			if (pos_BulletEnemyOutX >= transform.localPosition.x) {
				
				Destroy (gameObject);
				break;	
			}
		}
	}
}
