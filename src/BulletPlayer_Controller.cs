/*
 * Drives a player bullet as a bouncing projectile through Prime31's CharacterController2D: every
 * Update applies gravity, eases horizontal speed toward a fixed target and relaunches it upward
 * whenever it is grounded. Two linecasts a frame decide when it ends. The vertical one, against
 * bulletMask, kills an enemy whose tag matches a decoded name and consumes the bullet. The
 * horizontal one, against bulletDoiHuong, destroys it on any contact. Trigger contacts with some
 * decoded tags also destroy it, while brick-tagged triggers are counted by brick name.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Collections.Generic;

public class BulletPlayer_Controller : MonoBehaviour {
	
	[HideInInspector]
	public float normalizedHorizontalSpeed = 0;
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	
	private float postCamera_EnemyOutX; 
	private float postCamera_EnemyOutY; 
	
	private float posY_StartRun;
	public float gravity = -36f;
	public float runSpeed = 8.8f;
	public float groundDamping = 20f; // how fast do we change direction? higher means faster
	public float inAirDamping = 5f;
	
	public LayerMask bulletMask;
	public LayerMask bulletDoiHuong;
	
	
	private List<string> listNameBrickTrigger = new List<string>();
	private int numTrigger;
	
	void Awake() {

		// Captured once in Awake, so DestroyWhenOut compares against the camera height at spawn
		// time, not the current one.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;	
		
		// Target height for Nam_MoveUp, 0.2 units above the spawn position.
		posY_StartRun = transform.localPosition.y + 0.2f;
		
		_controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		
		// With runSpeed 8.8 this sets a target horizontal velocity of 3.96 units per second.
		normalizedHorizontalSpeed = 0.45f;
	}
	
	void start() {
		

	}
	
	void onControllerCollider( RaycastHit2D hit ) {
		if ( hit.normal.y == 1f )
			return;
	}
	void onTriggerEnterEvent( Collider2D col ) {

	}
	void onTriggerExitEvent( Collider2D col ) {

	}
	
	void OnTriggerEnter2D(Collider2D col) {
			
				if (col.CompareTag(EncryptManager.getInstance().decode("HAlaPRY7Nl4HLloRBgsKXDUJRRA="))) {

						Destroy (gameObject);	
				} else if (col.CompareTag(EncryptManager.getInstance().decode("HAlaPRY7Nl4="))) {
			
						Destroy (gameObject);						
						
				} else if (col.CompareTag(EncryptManager.getInstance().decode("CgNeGhUxGkw0ClYB"))) {
					Destroy (gameObject);		
				} else if(col.CompareTag(EncryptManager.getInstance().decode("GhRaFgg="))) {
		
					// The first trigger from a given brick name only records that name. Each later
					// trigger from a recorded name increments numTrigger, and the bullet is
					// destroyed once numTrigger exceeds 1. numTrigger is one counter for all
					// bricks, so repeat contacts with two different recorded bricks also add up.
					bool haveThisBrickTrigger = false;

					// A linear scan by name, so objects that share a name count as the same brick.
					for (int i=0; i<listNameBrickTrigger.Count; i++) {
						if (listNameBrickTrigger[i] == col.gameObject.name) {
							haveThisBrickTrigger = true;
						}
					}
					if (haveThisBrickTrigger) {
						numTrigger++;
						if(numTrigger > 1) {
							Destroy (gameObject);
						}
					} else {
						listNameBrickTrigger.Add(col.gameObject.name);
					}
				}
		}
		
		
		
	void Update () {
		
		ItemStartRun ();

		// Runs from 0.1 above to 0.18 below the centre, so it mainly catches what the bullet lands
		// on or sits in.
		RaycastHit2D rayHit = Physics2D.Linecast (new Vector2(transform.position.x, transform.position.y + 0.1f), new Vector2(transform.position.x,  transform.position.y - 0.18f), bulletMask);
		
			
		if (rayHit && rayHit.collider != null ) {
			
			// The tag decides which component is fetched; a bulletMask hit with any other tag is
			// ignored here.
			if (rayHit.transform.gameObject.tag == EncryptManager.getInstance().decode("HQhWGBo=") || rayHit.transform.gameObject.tag == EncryptManager.getInstance().decode("HQhWGBpm") ) {
				
				rayHit.transform.GetComponent<EnemyController>().EnemyDie_TriggerHead();
				
				Destroy (gameObject);
			}
		}
		
		// Destroy takes effect only at the end of the frame, so this second tag check still runs
		// on the same hit after a kill above.
		if (rayHit && rayHit.collider != null ) {
			if (rayHit.transform.gameObject.tag == EncryptManager.getInstance().decode("EAlSNA0AMFAs")) {
				
				rayHit.transform.GetComponent<EnemyHoaController>().EnemyHoa_Die();
				
				Destroy (gameObject);
			}
		}
		
		RaycastHit2D rayHit_DoiHuong = Physics2D.Linecast (new Vector2(transform.position.x - 0.151f, transform.position.y - 0.1f), new Vector2(transform.position.x + 0.151f,  transform.position.y - 0.1f), bulletDoiHuong);
		
		Debug.DrawLine(new Vector2(transform.position.x - 0.151f, transform.position.y - 0.1f), new Vector2(transform.position.x + 0.151f,  transform.position.y - 0.1f), Color.yellow);
		
		
		if (rayHit_DoiHuong && rayHit_DoiHuong.collider != null ) {
			
			
			Destroy (gameObject);
		}
		
			
	}
	
	IEnumerator DestroyWhenOut() {
		
		while(true) {
			
			yield return new WaitForSeconds (3.6f);
			
			// The bullet is removed only when it is both at or left of this line and at or below
			// the Y captured in Awake.
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
			
			if (postCamera_EnemyOutX >= transform.localPosition.x) {
				
				if(postCamera_EnemyOutY >= transform.localPosition.y) {
					
				Destroy (gameObject);
				break;	
				}
			}
		}
	}
	
	void ItemStartRun() {
		if(_controller.isGrounded) { 
			// With the default gravity the takeoff speed is sqrt(0.398 * 36), about 3.79, so every
			// bounce peaks about v²/(2g) = 0.199 units high.
			_velocity.y = Mathf.Sqrt( 0.398f * -gravity );
		}
		float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// The lerp factor is deltaTime times damping; on the ground at 60 fps, 20/60 ≈ 0.33 of the
		// gap to the target closes each frame.
		_velocity.x = Mathf.Lerp( _velocity.x,normalizedHorizontalSpeed * runSpeed , Time.deltaTime * smoothedMovementFactor );

		
		_velocity.y += gravity * Time.deltaTime;
	
		_controller.move( _velocity * Time.deltaTime );
		
		// Reads back the velocity the controller actually achieved, so blocked movement carries
		// into the next frame's speed.
		_velocity = _controller.velocity;
	}
	
	/// <summary>
	/// Raises the bullet 0.001 units per wait until it reaches posY_StartRun; each wait lasts at
	/// least one frame, so the real speed depends on the frame rate.
	/// </summary>
	IEnumerator Nam_MoveUp() {
		
		float posAdd = 0.001f;
		
		while(true) {
			
			yield return new WaitForSeconds(0.005f);
			
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			
			if(transform.localPosition.y >= posY_StartRun) {
				break;	
			}
		}
	}
}
