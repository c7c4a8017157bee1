/*
 * Marks a trigger zone for the player. Start sets isNgang or isDoc from typeMatCong. Objects with
 * the decoded tag get this zone stored as their PlayerController's matCongTrigger on entry, and
 * cleared on exit.
 */
using UnityEngine;

public class MatCongController : MonoBehaviour {
    public TypeMatCong typeMatCong;
	public int numLevelNext;
	public bool isNgang,isDoc;
	
	// Use this for initialization
	void Start () {
        if(typeMatCong == TypeMatCong.Ngang)
        {
            isNgang=true;
        }
        else if(typeMatCong == TypeMatCong.Doc)
        {
            isDoc = true;
        }

	}
	
	// Update is called once per frame
	void Update () {
	}


	void OnTriggerEnter2D(Collider2D col){
		
		if (col.CompareTag (EncryptManager.getInstance ().decode("CApSDAYm"))) {
			
			// Assumes every object with this tag carries a PlayerController.
			col.GetComponent<PlayerController> ().matCongTrigger = gameObject;
		}

    }
    void OnTriggerExit2D(Collider2D col)
    {

        // Clears the reference only while it still points here, so a zone entered later keeps its
        // claim.
        if (col.CompareTag(EncryptManager.getInstance().decode("CApSDAYm")) && col.GetComponent<PlayerController>().matCongTrigger == gameObject)
        {

            col.GetComponent<PlayerController>().matCongTrigger = null;
        }

    }

}
