/*
 * Spins its object about the world Z axis every frame, at a fixed speed chosen in Start from
 * typeRotate.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ShieldRotate : MonoBehaviour {
    public TypeRotate typeRotate;

    private Transform trans_Cache;

    private int speed;

	// Use this for initialization
	void Start () {
	    trans_Cache = transform;
        if (this.typeRotate == TypeRotate.left)
        {
            speed = -86;
        }
        else
        {
            speed = 8686;
        }

    }
	
	// Update is called once per frame
	void Update () {
        // speed is in degrees per second: in a 0.02 s frame, -86 turns the object by -1.72
        // degrees.
        trans_Cache.Rotate(0, 0, (this.speed)*Time.deltaTime, Space.World);
	}

    
}
