/*
 * Handles a brick's TriggerHead call in priority order. Once het_item is set, only
 * Not_Trigger_Brick plays. Otherwise each call pays one coin until numCoin reaches 0, or else
 * releases item_Obj once, or else destroys the brick when GameContex.isSupperMario is set. Coins
 * and items appear at the brick under Ins_Obj_Parent.
 */
using UnityEngine;
using PriraDor;

public class Brick_Item_Controller : MonoBehaviour {
	public GameObject item_Obj;
	public int numCoin;
	public bool het_item;
	[HideInInspector]
	public GameObject enemyOnBrick, namOnBrick;

	public void TriggerHead () {
		if (het_item) {
			SoundManager.Not_Trigger_Brick ();
		} else if (numCoin > 0) {
			SoundManager.Coin ();
			GameObject coin_ins = (GameObject)Instantiate (MainScene.Instance.spriteCoinAdd_obj, transform.position, Quaternion.identity);
			coin_ins.transform.parent = MainScene.Instance.Ins_Obj_Parent.transform;
			MainScene.Instance.ChangeCoin (1);
			numCoin--;
			if (numCoin == 0) {
				het_item = true;
			}
		} else if (item_Obj != null) {
			SoundManager.ItemShow ();
			GameObject item_ins = (GameObject)Instantiate (item_Obj, transform.position, Quaternion.identity);
			item_ins.transform.parent = MainScene.Instance.Ins_Obj_Parent.transform;
			het_item = true;
		} else if (GameContex.isSupperMario) {
			SoundManager.Brick_Break ();
			Destroy (gameObject);
		} else {
			SoundManager.Not_Trigger_Brick ();
		}
	}
}
