/*
 * Controls one enemy whose behaviour is chosen by typeEnemy. Awake hooks the Prime31 controller
 * events and starts coroutines by decoded names, with two extra ones for Enemy4. Update waits
 * until the right camera edge comes within 1.88 units. From then on, EnemyStartRun walks Enemy1
 * and Enemy2 and hops Enemy3 to random heights, and two linecasts turn the enemy at ledges and at
 * walls. Death comes through EnemyDie, which dispatches by type, through EnemyDie_TriggerHead, a
 * physics tumble, or through DestroyWhenOut. Enemy2 instead switches between a stopped state and a
 * fast-running one.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System;

public class EnemyController : MonoBehaviour {
	
	public TypeEnemy typeEnemy;
	/// <summary>
	/// When true, Update also turns the enemy at ledges found by the downward ground probe.
	/// </summary>
	public bool enemyCanDoiHuong;
	[HideInInspector]
	public float normalizedHorizontalSpeed = 0;
	private CharacterController2D _controller;
	private tk2dSpriteAnimator _animator; 
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;

	private float postCamera_StartRun; 
	private float postCamera_EnemyOutX; 
	private float postCamera_EnemyOutY;
	
	/// <summary>
	/// Set once the camera first reaches the enemy; after that, movement and turning run every
	/// frame and Enemy4 may shoot.
	/// </summary>
	private bool startRun;
	
	public bool enemyDie;
	public float numScoreEnemyDie;
	
	/// <summary>
	/// True only while an Enemy2 is in its fast-running state; only then does touching an enemy
	/// with one of the two checked tags kill that enemy.
	/// </summary>
	private bool enemyRuaRunning;
	/// <summary>
	/// Enemy2Die changes state only while this is true and clears it at once; EnemyRuaReady sets it
	/// back to true after 0.18 s.
	/// </summary>
	public bool enemyRuaReady = true;
	
	private bool enemyRuaIsVer2;
	
	public float gravity = -25f;
	public float runSpeed = 6.8f;
	public float groundDamping = 20f; // how fast do we change direction? higher means faster
	public float inAirDamping = 5f;
	
	public int posEnemy3FlyMax;
	
	public float posEnemy4Max;
	public float posEnemy4Min;
	
	public float posEnemyShootMin;
	public float posEnemyShootMax;
		
		
	bool enemy4Up = true;
	
	public LayerMask groundMask;
	private BoxCollider2D box2d;
	
	/// <summary>
	/// A signed fraction of the collider width that places the ledge probe ahead of the enemy.
	/// Every turn negates it together with revertBrick and the X scale, and the three must stay in
	/// step.
	/// </summary>
	private float revert = 0.38f;
	
	public LayerMask groundMaskBrick;
	
	/// <summary>
	/// The same idea for the wall probe, placed 0.56 widths ahead.
	/// </summary>
	private float revertBrick = 0.56f;
	
	void Awake() {
		
		box2d = GetComponent<BoxCollider2D> ();
		
		// Update overwrites this value before using it, with an offset of 1.88 instead.
		postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.58f;		
		
		_animator = GetComponent<tk2dSpriteAnimator>();
		_controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		
		// Negative, so the enemy first walks left at a target of 0.12 * 6.8 ≈ 0.82 units per
		// second.
		normalizedHorizontalSpeed = -0.12f;
		
		StartCoroutine (EncryptManager.getInstance().decode("HANAARE7IW4wA106FiA="));
		
		if (typeEnemy == TypeEnemy.Enemy4) {
			
			StartCoroutine (EncryptManager.getInstance().decode("HQhWGBpgB3Q3EFYgEw=="));
			StartCoroutine (EncryptManager.getInstance().decode("HQhWGBpgB2osB0EBMDw3Viw="));
		}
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
	
	
		// While this enemy stands on a brick, the brick points to it; OnTriggerExit2D clears the
		// reference only if it still points to this enemy, so it never wipes another enemy's
		// entry.
		if(col.CompareTag(EncryptManager.getInstance().decode("GhRaFgg="))) {
					col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = gameObject;
						
				} else if(col.CompareTag (EncryptManager.getInstance().decode("HQhWGBo=")) || col.CompareTag (EncryptManager.getInstance().decode("HQhWGBpm"))) {
					
					if(typeEnemy == TypeEnemy.Enemy2 && enemyRuaRunning) {
						
						PriraDor.SoundManager.EnemyDie();
						col.GetComponent<EnemyController>().EnemyDie_TriggerHead();
					}
				}
		}
		
	void OnTriggerExit2D(Collider2D col) {
		
		if(col.CompareTag (EncryptManager.getInstance().decode("GhRaFgg="))) {
					
					if(col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick == gameObject) {
						col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = null;
					}
						
				} 
		
	}
	
	void Update () {
		
		if (!enemyDie) {
			

			if (!startRun) {
				
				// For example, an edge at 5 and a camera at 10 give 16.88, so an enemy at x 16
				// starts moving.
				postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 1.88f;				
				
				if (postCamera_StartRun >= transform.localPosition.x) {
				
					EnemyStartRun ();
					
					startRun = true;
				}
			} else {
				
				EnemyStartRun ();
				
				if (enemyCanDoiHuong) {
					
					// Drops 0.28 down from a point revert widths ahead; revert is positive while
					// moving left, so x - size*0.38 lies on the leading side. No ground hit means
					// a ledge, so the enemy turns around.
					RaycastHit2D rayHit_HuongDi = Physics2D.Linecast (new Vector3 (transform.position.x - box2d.size.x * revert, transform.position.y), new Vector3 (transform.position.x - box2d.size.x * revert, transform.position.y - 0.28f), groundMask);
						
					if (rayHit_HuongDi.collider == null) {
				
						normalizedHorizontalSpeed = - normalizedHorizontalSpeed;
						transform.localScale = new Vector3(- transform.localScale.x, transform.localScale.y, transform.localScale.z);
						revertBrick *= -1;	
						revert *= -1;
						
					}
				}
				
				// Spans from 0.28 below to 0.1 above the centre, 0.56 widths ahead; any
				// groundMaskBrick hit counts as a wall and turns the enemy around.
				RaycastHit2D rayHit = Physics2D.Linecast (new Vector3 (transform.position.x - box2d.size.x * revertBrick, transform.position.y - 0.28f), new Vector3 (transform.position.x - box2d.size.x * revertBrick,  transform.position.y + 0.1f), groundMaskBrick);
				
				if (rayHit.collider != null) {
					normalizedHorizontalSpeed = - normalizedHorizontalSpeed;
					transform.localScale = new Vector3(- transform.localScale.x, transform.localScale.y, transform.localScale.z);
					revertBrick *= -1;
					revert *= -1;
				}
			}
		}
	}
	
	IEnumerator DestroyWhenOut() {
		
		while(true) {
			
			yield return new WaitForSeconds (3.6f);
			
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
			postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
			
			// OR, so leaving either past the left line or down to the camera's Y removes the
			// enemy.
			if (postCamera_EnemyOutX >= transform.localPosition.x || postCamera_EnemyOutY >= transform.localPosition.y) {
				
				// Destroy is deferred to the end of the frame; setting enemyDie first stops Update
				// from moving the enemy meanwhile.
				enemyDie = true;
				
				Destroy (gameObject);
				
				break;	
			}
		}
	}
	
	void EnemyStartRun() {
		
		// Enemy4 matches neither branch; only its coroutines move it.
		if (typeEnemy == TypeEnemy.Enemy3) {
			if(_controller.isGrounded) { 
				// Integer Range excludes the maximum, so heights come from 2 to posEnemy3FlyMax -
				// 1. For example, 4 gives sqrt(4 * 25) = 10 units/s and a peak 2 units high.
				int randomInt = UnityEngine.Random.Range(2, posEnemy3FlyMax);
				_velocity.y = Mathf.Sqrt( randomInt * 1f * -gravity );
			}
			float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
			_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );
			
			
			_velocity.y += gravity * Time.deltaTime;
		
			_controller.move( _velocity * Time.deltaTime );

			_velocity = _controller.velocity;
			
		} else if (typeEnemy == TypeEnemy.Enemy1 || typeEnemy == TypeEnemy.Enemy2) {
					
			if(_controller.isGrounded) { 
				// Resetting vertical speed while grounded keeps gravity from building up over
				// frames spent on the floor.
				_velocity.y = 0f;
			}
			float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
			_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );

			
			_velocity.y += gravity * Time.deltaTime;
		
			_controller.move( _velocity * Time.deltaTime );
			
			_velocity = _controller.velocity;
		}
	}
	
	
	
	IEnumerator EnemyStartDestroy () {
		
		yield return new WaitForSeconds(1.1f);
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// A tumbling death: it awards 100, 200 or 300 by type, then hands the body to Rigidbody2D
	/// physics. platformMask int.MinValue leaves only layer 31 set. Child 0 and the box collider
	/// are switched off, and the CharacterController2D is destroyed so it stops moving the
	/// transform. The enemy then gets force, velocity and negative torque, and a coroutine starts
	/// by a decoded name.
	/// </summary>
	public void EnemyDie_TriggerHead() {
		
		enemyDie = true;	
		
		PriraDor.SoundManager.EnemyFly_Die();
		
		if (typeEnemy == TypeEnemy.Enemy1) {	
			
			MainScene.Instance.InstanceTextScore(100, transform.position);	
			
		}
		else if (typeEnemy == TypeEnemy.Enemy2) {	
			
			MainScene.Instance.InstanceTextScore(200, transform.position);	
			
		}
		else if (typeEnemy == TypeEnemy.Enemy3) {	
			
			MainScene.Instance.InstanceTextScore(300, transform.position);	
			
			_animator.Play(EncryptManager.getInstance().decode("HQhWGBpnB30xAw=="));
			
		}
		
		else if (typeEnemy == TypeEnemy.Enemy4) {	
			
			// A string-based StopCoroutine stops only coroutines that were started by that same
			// string name.
			StopCoroutine (EncryptManager.getInstance().decode("HQhWGBpgB3Q3EFYgEw=="));
			
			StopCoroutine (EncryptManager.getInstance().decode("HQhWGBpgB3Q3EFYxDCM2"));
			
			MainScene.Instance.InstanceTextScore(300, transform.position);	
			
			_animator.Play(EncryptManager.getInstance().decode("HQhWGBpgB30xAw=="));
		} 
		
		_controller.platformMask = (int.MinValue);
		
		transform.GetChild(0).gameObject.SetActive(false);
		
		GetComponent<BoxCollider2D>().enabled = false; 
		
		GetComponent<tk2dSprite>().SortingOrder = 5;
		
		Destroy(_controller);
		
		GetComponent<Rigidbody2D>().isKinematic = false;
		
		GetComponent<Rigidbody2D>().gravityScale = 1f;

		// ForceMode2D.Force is the default; the accumulated force is still applied at the next
		// physics step, on top of the (0, 1) velocity set below.
		GetComponent<Rigidbody2D>().AddForce(new Vector2 (15,26));
		
		GetComponent<Rigidbody2D>().velocity = new Vector2(0, 1);
		
		GetComponent<Rigidbody2D>().AddTorque (- 126);
		
		StartCoroutine (EncryptManager.getInstance().decode("HQhWGBoHLFgqEncQECAqViE="));
	}
	
	/// <summary>
	/// Dispatches to the death for this type; enemy2Left matters only for Enemy2, and any other
	/// enum value does nothing.
	/// </summary>
	public void EnemyDie(bool enemy2Left) {	
		
		if (typeEnemy == TypeEnemy.Enemy1) {		
			
			Enemy1Die();	
		}
		
		else if (typeEnemy == TypeEnemy.Enemy2) {	
			
			Enemy2Die(enemy2Left);	
		}
		else if (typeEnemy == TypeEnemy.Enemy3) {	
			
			Enemy3Die();	
			
		}
		
		else if (typeEnemy == TypeEnemy.Enemy4) {	
			
			Enemy4Die();	
		} 
	}
	
	public void Enemy1Die () {
		
		PriraDor.SoundManager.EnemyDie();
		
		GetComponent<BoxCollider2D>().enabled = false;
		
		transform.GetChild(0).gameObject.SetActive(false);
		
		enemyDie = true;
		
		MainScene.Instance.InstanceTextScore(100, transform.position);
		
		_animator.Play(EncryptManager.getInstance().decode("PQhWGBplB1Q5FgIqBz09"));
		
		StartCoroutine (EncryptManager.getInstance().decode("HQhWGBoHLFgqEncQECAqViE="));
	}
		
		
	public void Enemy3Die () {
		
		PriraDor.SoundManager.EnemyFly_Die();
		
		GetComponent<BoxCollider2D>().enabled = false;
		
		transform.GetChild(0).gameObject.SetActive(false);
		
		enemyDie = true;
		
		MainScene.Instance.InstanceTextScore(300, transform.position);
		
		_animator.Play(EncryptManager.getInstance().decode("HQhWGBpnB30xAw=="));
		
		StartCoroutine (EncryptManager.getInstance().decode("HQhWGBoHLFgqEncQECAqViE="));
	}
		
	/// <summary>
	/// Each accepted call toggles state. A moving Enemy2 stops: enemyDie becomes true and its child
	/// collider shrinks to a 0.48 square. A stopped one runs at runSpeed 32, so 32 * 0.12 = 3.84
	/// units/s, facing left when enemy2Left is true and right otherwise.
	/// </summary>
	public void Enemy2Die (bool enemy2Left) {
		
		PriraDor.SoundManager.EnemyDie();
		
		_animator.Play(EncryptManager.getInstance().decode("PQhWGBpmB1Q5FgIqBz09"));
				
		// Calls inside the debounce window still play the sound and animation above but change no
		// state.
		if (enemyRuaReady) {
			
			enemyRuaReady = false;
			
			if (!enemyDie) {
				
				transform.GetChild(0).GetComponent<BoxCollider2D>().offset = new Vector2 (0, - 0.1f);
				transform.GetChild(0).GetComponent<BoxCollider2D>().size = new Vector2 ( 0.48f, 0.48f);
				
				enemyDie = true;
				
				enemyRuaRunning = false;
				
				enemyRuaIsVer2 = true;
			}
			
			else if (enemyDie) {
				
				StartCoroutine (EncryptManager.getInstance().decode("Gw5SGwQxGlYgJVwZDz08XCo="));
				
				enemyDie = false;
				
				enemyRuaRunning = true;
				
				runSpeed = 32;
				
				if (enemy2Left) {
					
					if(normalizedHorizontalSpeed > 0) {
						normalizedHorizontalSpeed = - normalizedHorizontalSpeed;
				 		transform.localScale = new Vector3(- transform.localScale.x, transform.localScale.y, transform.localScale.z);
				 		revertBrick *= -1;	
						revert *= -1;
					}
					
				
				} else {
					
					if(normalizedHorizontalSpeed < 0) {
						normalizedHorizontalSpeed = - normalizedHorizontalSpeed;
				 		transform.localScale = new Vector3(- transform.localScale.x, transform.localScale.y, transform.localScale.z);
				 		revertBrick *= -1;
						revert *= -1;		
					}
				}
			}
			
			// Runs after either branch, restarting the debounce by a decoded coroutine name.
			StartCoroutine (EncryptManager.getInstance().decode("HQhWGBoGLVgKA1IRGg=="));
		}
	}
	
	IEnumerator EnemyRuaReady() {
		
		yield return new WaitForSeconds(0.18f);
		
		enemyRuaReady = true;
	}
	
	/// <summary>
	/// After 0.31 s, makes child 0's collider a thin 0.4 × 0.1 box set 0.128 above the centre.
	/// </summary>
	IEnumerator ChangeBoxCollider() {
		
		yield return new WaitForSeconds(0.31f);
		
		transform.GetChild(0).GetComponent<BoxCollider2D>().offset = new Vector2 (0, 0.128f);
		
		transform.GetChild(0).GetComponent<BoxCollider2D>().size = new Vector2 ( 0.4f, 0.1f);
	}
	
	
	/*-----------------ENEMY4---------------*/
	
	IEnumerator Enemy4_MoveUp () {
		// Climbs 0.012 units per wait, each at least one frame, until posEnemy4Max, then starts a
		// coroutine by a decoded name and ends.
		float posAdd = 0.012f;
		
		enemy4Up = true;
		
		while(true) {
			
			yield return new WaitForSeconds (0.008f);
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			
			if(transform.localPosition.y >= posEnemy4Max) {
				
				StartCoroutine(EncryptManager.getInstance().decode("HQhWGBpgB3Q3EFYxDCM2"));
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Mirrors Enemy4_MoveUp: sets enemy4Up false and descends to posEnemy4Min before handing off
	/// by a decoded name.
	/// </summary>
	IEnumerator Enemy4_MoveDown () {
		
		enemy4Up = false;
		
		float posAdd = 0.012f;
		
		while(true) {
			
			yield return new WaitForSeconds (0.008f);
			
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - posAdd, 0);
			
			if(transform.localPosition.y <= posEnemy4Min) {
				
				StartCoroutine(EncryptManager.getInstance().decode("HQhWGBpgB3Q3EFYgEw=="));
				
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Frees the enemy in place: it stops the two named coroutines, awards 300 and plays a
	/// decoded-name animation, with no physics tumble.
	/// </summary>
	public void Enemy4Die () {
		
		GetComponent<BoxCollider2D>().enabled = false;
		
		StopCoroutine (EncryptManager.getInstance().decode("HQhWGBpgB3Q3EFYgEw=="));
		
		StopCoroutine (EncryptManager.getInstance().decode("HQhWGBpgB3Q3EFYxDCM2"));
		
		transform.GetChild(0).gameObject.SetActive(false);
		
		enemyDie = true;
		
		PriraDor.SoundManager.EnemyFly_Die();
		
		MainScene.Instance.InstanceTextScore(300, transform.position);
		
		_animator.Play(EncryptManager.getInstance().decode("HQhWGBpgB30xAw=="));
		
		StartCoroutine (EncryptManager.getInstance().decode("HQhWGBoHLFgqEncQECAqViE="));
	}
	
	/// <summary>
	/// Every 2.2 s, if the enemy has started running and its Y lies within [posEnemyShootMin,
	/// posEnemyShootMax], it starts coroutines and plays an animation by decoded names. It loops
	/// until it is stopped or the object is destroyed.
	/// </summary>
	IEnumerator Enemy4_StartShoot () {
		
		while(true) {
			
			yield return new WaitForSeconds (2.2f);
			
			if (transform.localPosition.y >= posEnemyShootMin) {
				
				if (transform.localPosition.y <= posEnemyShootMax) {
					
					if (startRun) {
						StartCoroutine(EncryptManager.getInstance().decode("HQhWGBpgB2owCVwB"));
						
						
						_animator.Play(EncryptManager.getInstance().decode("HQhWGBpgB2owCVwB"));
						
						StartCoroutine(EncryptManager.getInstance().decode("HQhWGBpgB3g2D14UFz03Vx4KSg=="));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// After 0.26 s, spawns bulletEnemy4 0.6 units left of and 0.18 below the enemy; both enemy4Up
	/// branches use the same offset.
	/// </summary>
	IEnumerator Enemy4_Shoot () {	
		
		yield return new WaitForSeconds (0.26f);
		
		PriraDor.SoundManager.EnemyShoot();
		
		GameObject bullet_ins = (GameObject) Instantiate(MainScene.Instance.bulletEnemy4, Vector3.zero, Quaternion.identity);
		
		Transform bullet_ins_trans = bullet_ins.transform;
		
		if (enemy4Up) {
				
			bullet_ins_trans.localPosition = new Vector3 (transform.localPosition.x - 0.6f, transform.localPosition.y - 0.18f, 0);
			
		} else {
			
			bullet_ins_trans.localPosition = new Vector3 (transform.localPosition.x - 0.6f, transform.localPosition.y - 0.18f, 0);
			
		}
	
		// Assigning parent keeps the world position, so the offset set above stays in world space
		// rather than under the parent.
		bullet_ins_trans.parent = MainScene.Instance.Ins_Obj_Parent.transform;
	}	
	
	/// <summary>
	/// Plays an animation by a decoded name 0.526 s after it starts.
	/// </summary>
	IEnumerator Enemy4_AnimationFly () {
		
		yield return new WaitForSeconds (0.526f);
		
		_animator.Play(EncryptManager.getInstance().decode("HQhWGBpgB380Hw=="));
	}
}
