/*
 * Drives an item that rises out of its spot and then walks using CharacterController2D. Awake
 * records a rise target 0.56 above the spawn point, hooks controller events and starts three named
 * coroutines. Nam_MoveUp lifts the item and sets startRun, after which Update moves it each frame
 * with gravity and damped horizontal speed. A vertical linecast at the leading edge reverses it on
 * hitting groundMaskBrick, and DestroyWhenOut removes it once it is behind and below the camera's
 * left marker.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class Item_Nam_Controller : MonoBehaviour {
	[HideInInspector]
	public float normalizedHorizontalSpeed;
	private float postCamera_EnemyOutX,postCamera_EnemyOutY;

	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private bool startRun,readyTriggerHead;
	private float posY_StartRun;
	public LayerMask groundMaskBrick;	
	public float gravity = -25f;
	public float runSpeed = 6f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;
	/// <summary>
	/// X offset of the wall probe; the probe sits at x - revertBrick. Its sign flips with the
	/// direction so the probe stays on the leading side, for example x + 0.21 while moving right.
	/// </summary>
	private float revertBrick = -0.21f;
    // Use this for initialization
    void Awake()
    {
        // The Y bound for removal is fixed at spawn, while DestroyWhenOut recomputes the X bound
        // on every check.
        postCamera_EnemyOutY =MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
        posY_StartRun = transform.localPosition.y + 0.56f;
        _controller = GetComponent<CharacterController2D>();
        _controller.onControllerCollidedEvent += onControllerCollider;
        _controller.onTriggerEnterEvent += onTriggerEnterEvent;
        _controller.onTriggerExitEvent += onTriggerExitEvent;
        normalizedHorizontalSpeed = 0.12f;
		StartCoroutine (EncryptManager.getInstance ().decode("HANAARE7IW4wA106FiA="));
		StartCoroutine (EncryptManager.getInstance().decode("FgdeKi47LlwNFg=="));
		StartCoroutine (EncryptManager.getInstance ().decode("CgNSERoAKlA/AVYHKzE5XQ=="));
    }
    void start()
    {
      
    }
	void onControllerCollider( RaycastHit2D hit )
	{

		if( hit.normal.y == 1f )
        {
            return;
        }
    }
    void onTriggerEnterEvent(Collider2D col)
    {
    }
    void onTriggerExitEvent(Collider2D col)
    {
        
    }
	void OnTriggerEnter2D(Collider2D col){
		if (col.CompareTag (EncryptManager.getInstance ().decode("GhRaFgg="))) {
			
			// Lets the brick reference the item standing on it. This assumes the tagged object has
			// a Brick_Item_Controller.
			col.gameObject.GetComponent<Brick_Item_Controller> ().namOnBrick = gameObject;
		}
	}
	/// <summary>
	/// Reverses direction, mirrors the sprite by negating scale.x and moves the probe to the new
	/// front. These are the same three steps as a wall hit in Update.
	/// </summary>
	public void Change_normalizedHorizontalSpeed(){
		normalizedHorizontalSpeed =-normalizedHorizontalSpeed;
		transform.localScale = new Vector3 (-transform.localScale.x,transform.localScale.y,transform.localScale.z);
		revertBrick *=-1;
	}
	void OnTriggerExit2D(Collider2D col){
		
		// Clears the reference only while this item is still the one recorded, so a later item on
		// the same brick is not erased.
		if (col.CompareTag (EncryptManager.getInstance ().decode("GhRaFgg=")) && col.gameObject.GetComponent<Brick_Item_Controller> ().namOnBrick== gameObject) {
			
			col.gameObject.GetComponent<Brick_Item_Controller> ().namOnBrick = null;
		}
	}
    // Update is called once per frame
    void Update()
    {
		if (startRun) {
			ItemStartRun();
		}
		// Linecast from 0.21 below to 0.211 above the center at the probe X. Any hit on
		// groundMaskBrick reverses direction, even before startRun while the item is still rising.
		RaycastHit2D hitGround = Physics2D.Linecast(new Vector3(transform.position.x -revertBrick,transform.position.y-0.21f),new Vector3(transform.position.x -revertBrick,transform.position.y+0.211f), groundMaskBrick);
		Debug.DrawLine(new Vector3(transform.position.x -revertBrick,transform.position.y-0.21f),new Vector3(transform.position.x -revertBrick,transform.position.y+0.211f),Color.blue);
		if ( hitGround.collider != null) {
			normalizedHorizontalSpeed =-normalizedHorizontalSpeed;
			transform.localScale = new Vector3 (-transform.localScale.x,transform.localScale.y,transform.localScale.z);
			revertBrick *=-1;
		}
    }
	IEnumerator ReadyTriggerHead(){
		yield return new WaitForSeconds (1.16f);
		readyTriggerHead = true;
	}
	IEnumerator DestroyWhenOut(){
		while(true){
		// Checks every 3.6 s. The item is destroyed only when it is both at or left of the
		// camera's left marker minus 3.98 and at or below the Y bound from Awake.
		yield return new WaitForSeconds (3.6f);
		postCamera_EnemyOutX =MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x -3.98f;
			if(postCamera_EnemyOutX >= transform.localPosition.x){
			if(postCamera_EnemyOutY >= transform.localPosition.y){
						Destroy(gameObject);
						break;
					}
				}
			}
		
	}
	private void ItemStartRun(){
		// Clearing vertical velocity while grounded stops gravity from piling up while the item
		// stands.
		if (_controller.isGrounded)
			_velocity.y = 0f;
		
		float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// Lerp eases x velocity toward the target. With groundDamping 20 at 60 fps, each frame
		// closes about a third of the gap.
		_velocity.x = Mathf.Lerp(_velocity.x,  normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
		
		_velocity.y += gravity * Time.deltaTime;
		
		_controller.move( _velocity * Time.deltaTime );
		// Reading back the controller's velocity keeps _velocity consistent with the collisions
		// that move resolved.
		_velocity = _controller.velocity;
	}
	IEnumerator Nam_MoveUp(){
		float posAdd = 0.001f;
		while (true) {
			yield return new WaitForSeconds (0.005f);
            transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			// At 0.001 per step the 0.56 rise takes 560 steps, nominally 2.8 s. Each wait lasts at
			// least one frame, so in practice it runs slower.
			if (transform.localPosition.y >= posY_StartRun) {
				startRun = true;
				break;
			}
		}
	}

}
