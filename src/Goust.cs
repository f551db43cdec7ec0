/*
 * Makes the object a one-way platform: it stays a trigger until the player's GroundCheck is more
 * than 0.255 above its position, then turns solid. At y 2, for example, it is solid only when
 * GroundCheck is above 2.255.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System;

public class Goust : MonoBehaviour {
    private Transform groundCheck;
    BoxCollider2D box;
    // Use this for initialization
    void Start () {
        groundCheck = Global.GetPlayer().transform.Find("GroundCheck");
        box = GetComponent<BoxCollider2D>();
        box.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {
	
        if (groundCheck.position.y > gameObject.transform.position.y + 0.255f)
            box.isTrigger = false;
        else
            box.isTrigger = true;
	}
}
