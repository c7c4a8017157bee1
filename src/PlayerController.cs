/*
 * Drives a 2D platformer character: each frame Update reads arrow keys or the touch-button flags
 * held in MainScene.Instance, smooths horizontal velocity, applies gravity, moves through the
 * CharacterController2D and picks an animation from the GameContex power-up flags. Touch buttons
 * registered in Start only set flags or velocities, and Update consumes them; input and motion
 * meet through shared fields such as _velocity and MainScene.Instance.isPlayerJump. Pickups and
 * enemy contacts arrive through OnTriggerEnter2D, while stomps and head bumps come from line casts
 * in Update. Short coroutines restore timed flags, and a fatal hit hands the body to Rigidbody2D
 * physics by destroying the controller.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour
{

	[HideInInspector]
	private float normalizedHorizontalSpeed;

	public Prime31.CharacterController2D _controller;
	private tk2dSpriteAnimator _animator;
	private RaycastHit2D _lastControllerColliderHit;
	/// <summary>
	/// Carried between frames: Update rebuilds it from _controller.velocity after each move, and
	/// the jump button handlers write y directly, so the next Update moves with that value.
	/// </summary>
	public Vector3 _velocity;

	public float gravity = -25f;
	public float runSpeed = 6f;
	public float groundDamping = 2f; // how fast do we change direction? higher means faster
	/// <summary>
	/// Lerp factor used instead of groundDamping while airborne; at 5 against 2, steering in the
	/// air reacts faster than on the ground.
	/// </summary>
	public float inAirDamping = 5f;
	/// <summary>
	/// Scales the jump speed sqrt(1.8 * jumpHeight * -gravity); every power-up change in this class
	/// sets it to 1.2, giving about 7.35 instead of about 9.49 at the default 2 with gravity -25.
	/// </summary>
	public float jumpHeight = 2f;

	/// <summary>
	/// Leftmost x the player may occupy, derived from the camera and its left marker; recomputed
	/// whenever the camera follows to the right, so walking back is clamped at that edge.
	/// </summary>
	private float postLeftCamera_Cache;

	/// <summary>
	/// World y below which the player counts as fallen; fixed once in Awake.
	/// </summary>
	private float postPlayer_DieY;

	/// <summary>
	/// True for one second after a hit shrinks the player; while set, enemy contact is ignored and
	/// shieldObj is shown.
	/// </summary>
	private bool baovePlayer;

	public bool playerDie;

	public GameObject bullet_Obj;

	/// <summary>
	/// Fire-rate gate: cleared after each bullet and set again 0.268 s later by ReadyShootAgain.
	/// </summary>
	private bool readyShootAgain = true;

	private float yLineCastChange;

	/// <summary>
	/// Set while the shoot button is held after firing; makes Update replace that frame's movement
	/// animation with a shooting one.
	/// </summary>
	private bool isShoot;

	/// <summary>
	/// Marks that the boosted jump was already used during the current button hold; cleared on
	/// release.
	/// </summary>
	private bool isPlayerJumpX2;

	/// <summary>
	/// Armed when a jump press starts on the ground; allows one boosted jump and is cleared by the
	/// boost, a head bump or releasing the button.
	/// </summary>
	public bool isOkPressX2;

	/// <summary>
	/// When non-null, its MatCongController decides whether pressing right (isNgang) or down
	/// (isDoc) enters it.
	/// </summary>
	public GameObject matCongTrigger;

	public GameObject shieldObj;

	/// <summary>
	/// Open for 0.268 s after a grounded jump press; a second press inside that window gives the
	/// double-press boost.
	/// </summary>
	private bool jumpX2ClickDup;
	
	void Awake ()
	{
		// Sums the local y of the left marker and the camera, then places the death line half a
		// unit below that point.
		postPlayer_DieY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y - 0.5f;
		_animator = GetComponent<tk2dSpriteAnimator>();
		// This reference is destroyed on death and in PlayerTrigger_CongNgang and
		// PlayerTrigger_CongDoc, after which Rigidbody2D moves the body.
		_controller = GetComponent<Prime31.CharacterController2D>();
		
		// listen to some events for illustration purposes
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;

	}

	void Start ()
	{
		// Camera values are read in Start so MainScene.Instance is set up; this first bound adds
		// 0.198, while later updates in Update add 0.1.
		postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.198f;

		// Presses only set flags or velocities; Update reads those flags, so movement takes effect
		// on the next frame.
		MainScene.Instance.btn_PlayerLeft.onDown.AddListener (Btn_PlayerLeftDown);
		MainScene.Instance.btn_PlayerRight.onDown.AddListener (Btn_PlayerRightDown);
		MainScene.Instance.btn_PlayerJump.onDown.AddListener (Btn_PlayerJumpDown);
		MainScene.Instance.btn_PlayerDown.onDown.AddListener (Btn_PlayerDownDown);
		MainScene.Instance.btn_PlayerShoot.onDown.AddListener (Btn_PlayerShootDown);

		MainScene.Instance.btn_PlayerLeft.onUp.AddListener (Btn_PlayerLeftUp);
		MainScene.Instance.btn_PlayerRight.onUp.AddListener (Btn_PlayerRightUp);
		MainScene.Instance.btn_PlayerJump.onUp.AddListener (Btn_PlayerJumptUp);
		// onPressed drives the hold-to-boost jump by counting calls in timePressJump.
		MainScene.Instance.btn_PlayerJump.onPressed.AddListener (Btn_PlayerJumpPress);
		MainScene.Instance.btn_PlayerDown.onUp.AddListener (Btn_PlayerDownUp);
		MainScene.Instance.btn_PlayerShoot.onUp.AddListener (Btn_PlayerShootUp);
	}
	#region Event Listeners

	void onControllerCollider( RaycastHit2D hit )
	{
		if(hit.normal.y == 1f)
			return;
	}

	void onTriggerEnterEvent( Collider2D col )
	{

	}


	void onTriggerExitEvent( Collider2D col )
	{
	}

	#endregion
	/// <summary>
	/// Tags are compared against decoded strings top to bottom and the first match wins; the first
	/// three branches each destroy the pickup, award 1000 points at its position and attach an
	/// effect to the player.
	/// </summary>
	void OnTriggerEnter2D( Collider2D col)
	{
		if(col.tag == EncryptManager.getInstance().decode("FgdeKjM8N1c/Elw="))
		{
			PriraDor.SoundManager.ToSupper();
			GameContex.isSupperMario = true;
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + 0.06f,0f);
			MainScene.Instance.InstanceTextScore(1000,col.transform.position);
			_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB0otFkMQEQsyTDUW"));

			jumpHeight = 1.2f;
			Destroy(col.gameObject);
			GameObject _effect = (GameObject)GameObject.Instantiate(MainScene.Instance.effectAnItem,Vector3.zero,Quaternion.identity);
			Transform _trEff = _effect.transform;
			// Parenting makes the effect follow the player; localPosition is zeroed after
			// parenting so it sits exactly on the player's origin.
			_trEff.parent = transform;
			_trEff.localPosition = Vector3.zero;
		}else if(col.tag == EncryptManager.getInstance().decode("EAlS"))
		{
			// A second power-up while isSupperMario already holds upgrades to shooting instead of
			// repeating the grow step.
			if(GameContex.isSupperMario)
			{
				PriraDor.SoundManager.Trigger_Item();
				GameContex.isShooting = true;
				MainScene.Instance.InstanceTextScore(1000,col.transform.position);
				_animator.Play(EncryptManager.getInstance().decode("OhNfGQYgB1MtC0M="));

			}else{
				PriraDor.SoundManager.ToSupper();
				GameContex.isSupperMario = true;
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + 0.05f,0f);
				MainScene.Instance.InstanceTextScore(1000,col.transform.position);
				_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB0otFkMQEQsyTDUW"));
				jumpHeight = 1.2f;
			}
			Destroy(col.gameObject);

			GameObject _effect = (GameObject)GameObject.Instantiate(MainScene.Instance.effectAnItem,Vector3.zero,Quaternion.identity);
			Transform _trEff = _effect.transform;
			_trEff.parent = transform;
			_trEff.localPosition = Vector3.zero;
		}else if(col.tag == EncryptManager.getInstance().decode("Cwdc"))
		{
			PriraDor.SoundManager.Trigger_Item();
			GameContex.isShield = true;
			MainScene.Instance.InstanceTextScore(1000,col.transform.position);
			_animator.Play(EncryptManager.getInstance().decode("KxJSBzw+LVQo"));
			Destroy(col.gameObject);
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + 0.05f,0f);
			// String-named coroutines are looked up on this component at run time.
			StartCoroutine(EncryptManager.getInstance().decode("CgNeGhUxC1ExA18RMCA5Sw=="));
			GameObject _effect = (GameObject)GameObject.Instantiate(MainScene.Instance.effectAnItem,Vector3.zero,Quaternion.identity);
			Transform _trEff = _effect.transform;
			_trEff.parent = transform;
			_trEff.localPosition = Vector3.zero;
		}else if(col.tag == EncryptManager.getInstance().decode("GwlHNgw="))
		{
			PriraDor.SoundManager.KeoCo();
			// Finds the object by a decoded prefix plus the current level number, so each level
			// needs one such object; if Find returns null the next line throws.
			GameObject _cot = GameObject.Find(EncryptManager.getInstance().decode("FAdwGi8xLlw0") + GameContex.curLevel);
			_cot.GetComponent<CotCoControler>().LaCo_MoveDown();
			StartCoroutine(EncryptManager.getInstance().decode("CApSDAYmD1A2"));
			// The following level number, e.g. curLevel 3 gives nextLevel 4.
			GameContex.nextLevel = GameContex.curLevel + 1;
		}else if(col.tag == EncryptManager.getInstance().decode("EAlSNA0AMFAs") || col.tag == EncryptManager.getInstance().decode("GhNfGQYgHVc9C0o="))
		{
			// baovePlayer gives a grace period after shrinking, so further contacts within that
			// second do nothing.
			if(!baovePlayer)
			{
				// With the shield active, contact kills the enemy through EnemyHoaController,
				// which the touched object must carry.
				if(GameContex.isShield)
				{
					col.gameObject.GetComponent<EnemyHoaController>().EnemyHoa_Die();
				}else{
					// Any unshielded hit removes shooting first; then a player with isSupperMario
					// shrinks, and a small player dies.
					GameContex.isShooting = false;
					if(GameContex.isSupperMario)
					{
						_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB1QxCFoqCjA0XA=="));
						GameContex.isSupperMario = false;
						transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + 0.05f,0f);
						PriraDor.SoundManager.ToSmall();
						jumpHeight = 1.2f;
						baovePlayer = true;
						shieldObj.SetActive(true);
						StartCoroutine(EncryptManager.getInstance().decode("Hg9dHBA8B3s5CWUQ"));
						
					}else{
						// Death sequence: disable the box collider, draw at sorting order 5,
						// destroy the character controller and let a dynamic Rigidbody2D launch
						// the body up and right with a spin; Update then takes the playerDie
						// branch.
						GetComponent<BoxCollider2D>().enabled = false;
						GetComponent<tk2dSprite>().SortingOrder = 5;
						playerDie = true;
						Destroy(_controller);
						GetComponent<Rigidbody2D>().isKinematic = false;
						GetComponent<Rigidbody2D>().gravityScale = 1f;
						GetComponent<Rigidbody2D>().AddForce(new Vector2(5f,6f));
						
						GetComponent<Rigidbody2D>().velocity = new Vector2(1f,3f);
						GetComponent<Rigidbody2D>().AddTorque(-26f);
					}
				}

			}
		}
	}

	/// <summary>
	/// Ends the one-second grace period that starts when a hit shrinks the player.
	/// </summary>
	IEnumerator Finish_BaoVe()
	{
		
		yield return new WaitForSeconds(1f);
		shieldObj.SetActive(false);
		baovePlayer = false;
	}

	// Update is called once per frame
	void Update () {


		// Everything below runs only while alive; a dead player only replays the death animation
		// and starts a coroutine each frame.
		if(!playerDie)
		{
			// if we are grounded we can jump
			if(_controller.isGrounded)
				_velocity.y = 0;
			// Keyboard and touch flags are ORed, and right wins when both directions are held
			// because it is checked first.
			if(Input.GetKey(KeyCode.RightArrow) || MainScene.Instance.isPlayerRight)
			{
				normalizedHorizontalSpeed = 0.66f;
				// Flipping localScale.x mirrors the sprite; its sign is read later to aim bullets
				// and choose the enemy death direction.
				if(transform.localScale.x < 0f)
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				if(_controller.isGrounded)
				{
					// Animation priority is shield, then shooting, then isSupperMario, then small;
					// the same order recurs in every state below.
					if(GameContex.isShield)
					{
						_animator.Play(EncryptManager.getInstance().decode("KxJSBzwmLVc="));
					}else if(GameContex.isShooting)
					{
						_animator.Play(EncryptManager.getInstance().decode("OhNfGQYgB0stCA=="));
					}else if(GameContex.isSupperMario)
					{
						_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB0otFkMQEQsqTDY="));
					}else{
						_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB1QxCFoqESE2"));
					}
				}
			}else if(Input.GetKey(KeyCode.LeftArrow) || MainScene.Instance.isPlayerLeft)
			{
				
				normalizedHorizontalSpeed = -0.66f;
				if(transform.localScale.x > 0f)
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				if(_controller.isGrounded)
				{
					if(GameContex.isShield)
					{
						_animator.Play(EncryptManager.getInstance().decode("KxJSBzwmLVc="));
					}else if(GameContex.isShooting)
					{
						_animator.Play(EncryptManager.getInstance().decode("OhNfGQYgB0stCA=="));
					}else if(GameContex.isSupperMario)
					{
						_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB0otFkMQEQsqTDY="));
					}else{
						_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB1QxCFoqESE2"));
					}
				}
			}else{
				// Releasing input on the ground zeroes x speed at once, while in the air the Lerp
				// below lets momentum decay gradually.
				normalizedHorizontalSpeed = 0;
				if(_controller.isGrounded)
				{
					_velocity.x = 0;
					
					if(GameContex.isShield)
					{
						_animator.Play(EncryptManager.getInstance().decode("KxJSBzw9PFU9"));
					}else if(GameContex.isShooting)
					{
						_animator.Play(EncryptManager.getInstance().decode("OhNfGQYgB1A8ClY="));
					}else if(GameContex.isSupperMario)
					{
						_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB0otFkMQEQsxXTQD"));
					}else{
						_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB1QxCFoqCjA0XA=="));
					}
				}
			}

			// Checked after the movement choice so it overrides that frame's animation.
			if(isShoot)
				_animator.Play(EncryptManager.getInstance().decode("OhNfGQYgB0owCVwB"));

			// we can only jump whilst grounded
			if(_controller.isGrounded && Input.GetKeyDown(KeyCode.UpArrow) || _controller.isGrounded && MainScene.Instance.isPlayerJump)
			{
				// Jump speed from v = sqrt(1.8 * h * -g); with h 2 and g -25 that is sqrt(90),
				// about 9.49 units per second.
				_velocity.y = Mathf.Sqrt( 1.8f * jumpHeight * -gravity );

				if(GameContex.isShield)
				{
					_animator.Play(EncryptManager.getInstance().decode("KxJSBzw+LVQo"));
				}else if(GameContex.isShooting)
				{
					_animator.Play(EncryptManager.getInstance().decode("OhNfGQYgB1MtC0M="));
				}else if(GameContex.isSupperMario)
				{
					_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB0otFkMQEQsyTDUW"));
				}else{
					_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB1QxCFoqCSE1SQ=="));
				}

				// Consumes the touch jump flag so one press gives one jump; the keyboard uses
				// GetKeyDown for the same effect.
				MainScene.Instance.isPlayerJump = false;
				
			}
			
			
			// apply horizontal speed smoothing it
			var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
			// Exponential approach to the target speed: on the ground at 60 fps t = 0.0167 * 2,
			// about 0.033, so from rest x reaches about 0.13 in the first frame on its way toward
			// 3.96.
			_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );
			
			// apply gravity before moving
			_velocity.y += gravity * 0.8f * Time.deltaTime;
			
			// if holding down bump up our movement amount and turn off one way platform detection for a frame.
			// this lets us jump down through one way platforms
			if( _controller.isGrounded && Input.GetKey( KeyCode.DownArrow ) )
			{
				// The y speed here is negative after gravity, so tripling it pushes the player
				// down harder while one-way platforms are ignored for this frame.
				_velocity.y *= 3f;
				_controller.ignoreOneWayPlatformsThisFrame = true;
			}
			
			// move takes a displacement, hence velocity times deltaTime.
			_controller.move( _velocity * Time.deltaTime );

			// The camera follows only while moving right or idle and only once the player reaches
			// its x, so it never scrolls back.
			if(normalizedHorizontalSpeed >= 0f)
			{
				if(gameObject.transform.localPosition.x >= MainScene.Instance.cameraObj.localPosition.x)
				{
					MainScene.Instance.cameraObj.localPosition = new Vector3(gameObject.transform.localPosition.x,MainScene.Instance.cameraObj.localPosition.y,-10f);
					postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.1f;
				}
			}

			// Clamps the player to the left bound, e.g. with the marker at -2.9 and the camera at
			// 10 the bound is 7.2, and x 7.0 is pushed back to 7.2.
			if(gameObject.transform.localPosition.x < postLeftCamera_Cache)
			{
				gameObject.transform.localPosition = new Vector3(postLeftCamera_Cache,gameObject.transform.localPosition.y,0f);
			}

			// grab our current _velocity to use as a base for all calculations
			_velocity = _controller.velocity;

			// Falling below the death line kills the player unless isTriggerMatCong is set,
			// because both Cong entries hand the body to gravity and move it.
			if(transform.localPosition.y < postPlayer_DieY && !isTriggerMatCong)
			{
				playerDie = true;
			}
			// Three vertical casts at x + 0.126, x and x - 0.126 (i = -1, 0, 1), each from 0.21
			// above to 0.438 below the player's position, look for enemies under the feet.
			for(int i = -1 ; i < 2 ; i++)
			{

				RaycastHit2D _hit = Physics2D.Linecast(new Vector2(transform.position.x - 0.126f*i,transform.position.y + 0.21f), new Vector2(transform.position.x - 0.126f*i,transform.position.y - 0.438f), MainScene.Instance.layerEnemy );
				
				Debug.DrawLine(new Vector2(transform.position.x - 0.126f*i,transform.position.y + 0.21f), new Vector2(transform.position.x - 0.126f*i,transform.position.y - 0.438f),Color.blue);
				
				/*********CHECK LAP ENEMY***********/
				if(_hit && _hit.collider != null)
				{
					// Layer 14 objects with this decoded tag carry their EnemyController on the
					// collider's parent.
					if(_hit.collider.transform.gameObject.layer == 14 && _hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("MANSETwxNlw1Hw=="))
					{
						// The condition reduces to airborne or enemy already dead; a grounded
						// player touching a live enemy skips this branch and goes on to the layer
						// 11 check.
						if((!_controller.isGrounded && !_hit.collider.transform.parent.GetComponent<EnemyController>().enemyDie) || _hit.collider.transform.parent.GetComponent<EnemyController>().enemyDie)
						{
							
							// Stomp path: bounce up with sqrt(0.268 * h * -g), e.g. sqrt(0.268 * 2
							// * 25), about 3.66, move at once, then kill the enemy.
							if(!GameContex.isShield && !baovePlayer)
							{
								if(_hit && _hit.collider != null)
								{
									if((!_controller.isGrounded && !_hit.collider.transform.parent.GetComponent<EnemyController>().enemyDie) ||  _hit.collider.transform.parent.GetComponent<EnemyController>().enemyDie)
									{
										_velocity.y = Mathf.Sqrt( 0.268f * jumpHeight * -gravity );
										// we can move after modifying the velocity for the jump this frame
										_controller.move( _velocity * Time.deltaTime );
										if(!playerDie) 
										{
											// A negative scale means facing left, which EnemyDie
											// receives as true.
											if(transform.localScale.x  < 0)
											{
												_hit.collider.transform.parent.GetComponent<EnemyController>().EnemyDie(true);
											}else{
												_hit.collider.transform.parent.GetComponent<EnemyController>().EnemyDie(false);
											}
										}
									}
								}
							}else if(GameContex.isShield)
							{
								_hit.collider.transform.parent.GetComponent<EnemyController>().EnemyDie_TriggerHead();
							}
							// Once this stomp branch has handled the cast, the layer 11 check is
							// skipped for it.
							continue;
						}
					}
					/*********CHECK LAP ENEMY MUSHROOM***********/


					if(_hit.collider.transform.gameObject.layer == 11)
					{
						// For layer 11 and either decoded tag, contact from this cast counts as
						// damage, not a stomp, and EnemyController sits on the hit object itself.
						if(_hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("HQhWGBo=") || _hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("HQhWGBpm"))
						{
							// The shield kill does not return early; the damage check below runs
							// in the same frame and depends on enemyDie.
							if(GameContex.isShield)
							{
								_hit.collider.transform.gameObject.GetComponent<EnemyController>().EnemyDie_TriggerHead();
							}
						

							// Same shrink-or-die rule as OnTriggerEnter2D, without the position
							// nudge.
							if(!baovePlayer && !_hit.collider.transform.gameObject.GetComponent<EnemyController>().enemyDie)
							{
								GameContex.isShooting = false;
								if(GameContex.isSupperMario)
								{
									_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB1QxCFoqCjA0XA=="));
									PriraDor.SoundManager.ToSmall();
									GameContex.isSupperMario = false;

									jumpHeight = 1.2f;
									baovePlayer = true;
									shieldObj.SetActive(true);
									StartCoroutine(EncryptManager.getInstance().decode("Hg9dHBA8B3s5CWUQ"));
								}else if(!_hit.collider.transform.gameObject.GetComponent<EnemyController>().enemyDie)
								{
									playerDie = true;
									GetComponent<BoxCollider2D>().enabled = false;
									GetComponent<tk2dSprite>().SortingOrder = 5;
									Destroy(_controller);
									GetComponent<Rigidbody2D>().isKinematic = false;
									GetComponent<Rigidbody2D>().gravityScale = 1f;
									GetComponent<Rigidbody2D>().AddForce(new Vector2(5f,6f));
									
									GetComponent<Rigidbody2D>().velocity = new Vector2(1f,3f);
									GetComponent<Rigidbody2D>().AddTorque(-26f);
								}
							}

						}
					}
				}
			}

			/*********FIND ITEM_NAM - BRICK************/
			for(int i = -1 ; i < 2 ; i++)
			{
				// Head casts: i = -1 starts 0.31 above at the centre, i = 0 and 1 start 0.2898
				// above at x + 0.155 and x - 0.155; all end 0.11 above and hit only
				// mask_HeadTrigger layers.
				float postCheck;
				if(i == -1)
				{
					postCheck = 0.31f;
				}else{
					postCheck = 0.2898f;
				}
				float postX_Add;
				if(i == -1)
				{
					postX_Add = 0f;
				}else if(i == 0)
				{
					postX_Add = 0.155f;
				}else{
					postX_Add = -0.155f;
				}


				Debug.DrawLine(new Vector3(transform.position.x + postX_Add,transform.position.y + postCheck),new Vector3(transform.position.x + postX_Add,transform.position.y + 0.18f), Color.white);
				RaycastHit2D _infor = Physics2D.Linecast(new Vector3(transform.position.x + postX_Add,transform.position.y + postCheck), new Vector3(transform.position.x + postX_Add,transform.position.y + 0.11f), MainScene.Instance.mask_HeadTrigger);
				// A head hit on this tag cancels any pending boosted jump before readyHead is
				// checked.
				if(_infor.collider != null && _infor.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("GhRaFgg="))
				{	
					isOkPressX2 = false;
					jumpX2ClickDup = false;
					// readyHead is shared through MainScene and restored 0.38 s later by
					// ReadyHead, so the three casts and the following frames trigger a brick once
					// per window.
					if(MainScene.Instance.readyHead)
					{
						_velocity.x = 0f;
						_infor.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().TriggerHead();

						// While the brick still has its item, an enemy resting on it dies and the
						// object in namOnBrick receives Change_normalizedHorizontalSpeed.
						if(!_infor.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().het_item)
						{
							if(_infor.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick != null)
							{
								_infor.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick.GetComponent<EnemyController>().EnemyDie_TriggerHead();
							}
							if(_infor.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick != null)
							{
								_infor.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick.GetComponent<Item_Nam_Controller>().Change_normalizedHorizontalSpeed();
							}
						}
						MainScene.Instance.readyHead  = false;

						StartCoroutine(EncryptManager.getInstance().decode("CgNSERocPVg8"));
					}
				}
				
			}

			
			/*********FIND ITEM_NAM - BRICK************/
		}else{
			// Runs on every frame while playerDie holds, so the coroutine below is started again
			// each frame.
			_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB1QxCFoqBz09"));

			StartCoroutine(EncryptManager.getInstance().decode("CApSDAYmHFA9"));
		}

	}
	IEnumerator ReadyHead()
	{
		// 0.38 s lockout between head hits.
		yield return new WaitForSeconds(0.38f);
		
		MainScene.Instance.readyHead = true;
	}		
	/// <summary>
	/// After 15 s, starts a named coroutine and sets the idle animation using the priority
	/// shooting, then isSupperMario, then small.
	/// </summary>
	IEnumerator RemoveShieldStar()
	{
		yield return new WaitForSeconds(15f);
		StartCoroutine(EncryptManager.getInstance().decode("Cw5aEA8wC005FGwhDBI5VSsD"));
		if(GameContex.isShooting)
		{
			_animator.Play(EncryptManager.getInstance().decode("OhNfGQYgB1A8ClY="));
		}else if(GameContex.isSupperMario)
		{
			_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB0otFkMQEQsxXTQD"));
		}else{
			_animator.Play(EncryptManager.getInstance().decode("KApSDAYmB1QxCFoqCjA0XA=="));
		}
	}

	/// <summary>
	/// Clears isShield one second after it starts.
	/// </summary>
	IEnumerator ShieldStar_ToFalse()
	{
		
		yield return new WaitForSeconds(1f);
		GameContex.isShield = false;
	}
	public void Btn_PlayerLeftDown()
	{
		// isStopClick blocks new presses during death, level exit or win; release handlers do not
		// check it, so held flags still clear.
		if(!MainScene.Instance.isStopClick)
		{
			MainScene.Instance.isPlayerLeft = true;
			PriraDor.SoundManager.PlayClickButton();

		}
	}
	public void Btn_PlayerLeftUp()
	{
		MainScene.Instance.isPlayerLeft = false;
	}

	public void Btn_PlayerRightDown()
	{
		if(!MainScene.Instance.isStopClick)
		{
			PriraDor.SoundManager.PlayClickButton();

			MainScene.Instance.isPlayerRight = true;

			// Pressing right inside a trigger whose MatCongController has isNgang enters it, takes
			// nextLevel from that trigger and locks input.
			if(matCongTrigger != null && matCongTrigger.GetComponent<MatCongController>().isNgang)
			{
				PlayerTrigger_CongNgang();
				GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
				MainScene.Instance.isStopClick = true;
			}
		}
	}
	public void Btn_PlayerRightUp()
	{
		MainScene.Instance.isPlayerRight = false;
	}

	public void Btn_PlayerDownDown()
	{

		if(!MainScene.Instance.isStopClick)
		{
			PriraDor.SoundManager.PlayClickButton();

			if(matCongTrigger != null && matCongTrigger.GetComponent<MatCongController>().isDoc)
			{
				PlayerTrigger_CongDoc();
				GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
				MainScene.Instance.isStopClick = true;
			}
		}
	}
	public void Btn_PlayerDownUp()
	{
		MainScene.Instance.isPlayerRight = false;
	}



	public void Btn_PlayerJumpDown()
	{
		if(!MainScene.Instance.isStopClick)
		{
			// A second press within 0.268 s of a grounded press sets y speed sqrt(2.1383998 * -g),
			// about 7.31 at g -25, independent of jumpHeight.
			if(jumpX2ClickDup)
			{
			
				_velocity.y = Mathf.Sqrt(2.1383998f * -gravity );

				// apply gravity before moving
				_velocity.y += gravity * 0.8f * Time.deltaTime;
				
				isPlayerJumpX2 = true;
				isOkPressX2 = false;
				
				PriraDor.SoundManager.BigJump();
				jumpX2ClickDup = false;
			}
			// A grounded press opens the 0.268 s double-press window and allows one hold boost.
			if(_controller.isGrounded)
			{
				isOkPressX2 = true;
				jumpX2ClickDup = true;
				StartCoroutine(EncryptManager.getInstance().decode("CgNSERoeLVQoPgE0BDUxVw=="));
				PriraDor.SoundManager.Jump();
			}
			// Update turns this flag into a jump only while grounded, then clears it.
			MainScene.Instance.isPlayerJump = true;
		}
	}

	IEnumerator ReadyJumpX2Again()
	{
		yield return new WaitForSeconds(0.268f);
		jumpX2ClickDup = false;
	}

	private int timePressJump;
	/// <summary>
	/// The boost fires only on the 12th onPressed call of a hold, once, and only if the press
	/// started grounded; speed sqrt(2.0484 * -g) is about 7.16 at g -25.
	/// </summary>
	public void Btn_PlayerJumpPress()
	{
		timePressJump++;
	
		if (!MainScene.Instance.isStopClick && timePressJump == 12 && !isPlayerJumpX2 && isOkPressX2)
		{
			
			_velocity.y = Mathf.Sqrt( 2.0484f * -gravity );

			// apply gravity before moving
			_velocity.y += gravity * 0.8f * Time.deltaTime;

			isPlayerJumpX2 = true;
			isOkPressX2 = false;

			PriraDor.SoundManager.BigJump();
		}
	}
	/// <summary>
	/// Release resets every jump-hold state so the next press starts fresh.
	/// </summary>
	public void Btn_PlayerJumptUp()
	{
		isOkPressX2 = false;
		MainScene.Instance.isPlayerJump = false;
		isPlayerJumpX2 = false;
		timePressJump = 0;
	}	


	public void Btn_PlayerShootDown()
	{
		if(!MainScene.Instance.isStopClick)
		{
			if(GameContex.isShooting)
			{
				if(readyShootAgain)
				{
					// The bullet spawns 0.2 units to the facing side and 0.16 below the player,
					// moving at normalized speed 0.68 in the facing direction.
					GameObject _bullet = (GameObject)GameObject.Instantiate(bullet_Obj,Vector3.zero,Quaternion.identity);
					Transform _trBullet = _bullet.transform;
					
					PriraDor.SoundManager.PlayerShoot();
					isShoot = true;
					if(transform.localScale.x < 0)
					{	
						_bullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = -0.68f;
						_trBullet.localPosition = new Vector3(transform.localPosition.x - 0.2f,transform.localPosition.y - 0.16f,0f );
					}else{
						_bullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = 0.68f;
						_trBullet.localPosition = new Vector3(transform.localPosition.x + 0.2f,transform.localPosition.y - 0.16f,0f );
					}
					_trBullet.parent = MainScene.Instance.Ins_Obj_Parent.transform ;
					
					readyShootAgain = false;
					StartCoroutine(EncryptManager.getInstance().decode("CgNSERoHMFY3EnISAj02"));
				}
			}
		}
	}
	public void Btn_PlayerShootUp()
	{
		isShoot = false;
	}
	
	IEnumerator ReadyShootAgain()
	{
		yield return new WaitForSeconds(0.268f);
		readyShootAgain = true;
	}
	/// <summary>
	/// The isStopClick check makes the body run once even when the coroutine is started repeatedly;
	/// lives drop by one, and going below zero (e.g. 0 to -1) resets level, coins, score and lives
	/// to 6 before the scene reloads after 1.6 s.
	/// </summary>
	IEnumerator PlayerDie()
	{
		if(!MainScene.Instance.isStopClick)
		{
			MainScene.Instance.isStopClick = true;
			StartCoroutine(EncryptManager.getInstance().decode("Cw5cAiE9P3s5CF0QERU8VDcC"));
			
			GameContex.numLifes -= 1;
			GameContex.isSupperMario = false;
			GameContex.isShooting = false;
			GameContex.isShield = false;
			
			Debug.LogError(EncryptManager.getInstance().decode("HwdeECA7Nk09Hh0bFjkUUD4DQFU=") + GameContex.numLifes);
			if(GameContex.numLifes < 0)
			{
				PriraDor.SoundManager.GameOver();
				
				GameContex.curLevel = 1;
				GameContex.numCoin = 0;
				GameContex.numScore = 0;
				GameContex.numLifes = 6;
			}else{
				PriraDor.SoundManager.PlayerDie();
			}
			yield return new WaitForSeconds(1.6f);
			Application.LoadLevel(EncryptManager.getInstance().decode("CgNSERo="));
		}
	}
	
	IEnumerator ShowBigBannerAdmod()
	{
		yield return new WaitForSeconds(0.6f);
		
		if(MainScene.Instance.numTime < 181)
		{
			ShowAdmob.Instance.ShowBigBanner();
		}
	}

	/// <summary>
	/// Locks input at once; the win popup appears and the move buttons hide 1.6 s later.
	/// </summary>
	IEnumerator PlayerWin()
	{
		MainScene.Instance.isStopClick = true;
		MainScene.Instance.effectWinObj.SetActive(true);
		yield return new WaitForSeconds(1.6f);
		
		MainScene.Instance.popupWin.SetActive(true);
        MainScene.Instance.moveButton_Parent.SetActive(false);
	}

	private bool isTriggerMatCong;
	/// <summary>
	/// Hands the player to physics like a death, but with sorting order 0, and sets
	/// isTriggerMatCong so dropping below the death line does not kill.
	/// </summary>
	public void PlayerTrigger_CongNgang()
	{
		isTriggerMatCong = true;
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<tk2dSprite>().SortingOrder = 0;
		Destroy(_controller);

		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1f;
		
		StartCoroutine(EncryptManager.getInstance().decode("CApSDAYmB3Q3EFY2DDo/dz8HXRI="));
		StartCoroutine(EncryptManager.getInstance().decode("CApSDAYmD1A2"));
	}

	IEnumerator Player_MoveCongNgang()
	{
		float posAdd = 0.022f;
			
		// Slides right 0.022 per step until at least 1 unit past the start: 46 steps, ending 0.012
		// beyond. Each wait lasts at least one frame, so the duration depends on frame rate.
		float posAddMax = transform.localPosition.x + 1f;

		while(true)
		{
			yield return new WaitForSeconds(0.008f);

			transform.localPosition = new Vector3(transform.localPosition.x + posAdd,transform.localPosition.y, 0f);
			
			
			if(transform.localPosition.x >= posAddMax)
				break;
		}
	}

	public void PlayerTrigger_CongDoc()
	{
		isTriggerMatCong = true;
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<tk2dSprite>().SortingOrder = 0;
		Destroy(_controller);
		
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1f;

		StartCoroutine(EncryptManager.getInstance().decode("CApSDAYmB3Q3EFY2DDo/fTcF"));
		StartCoroutine(EncryptManager.getInstance().decode("CApSDAYmD1A2"));
	}
	IEnumerator Player_MoveCongDoc()
	{
		float posAdd = 0.022f;
		
		// Mirror of the horizontal slide: sinks in 0.022 steps until 1 unit below the start, 46
		// steps.
		float posAddMax = transform.localPosition.y - 1f;
		
		while(true)
		{
			yield return new WaitForSeconds(0.008f);
			
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y  - posAdd, 0f);

			if(transform.localPosition.y <= posAddMax)
				break;
		}
	}
}
