using UnityEngine;
using UnityEngine.UI;

public class BottlesText : MonoBehaviour {
    Text text;
	// Use this for initialization
	void Start () {
	    // Needs a Text component on this object. It redraws Global's bottle count every frame.
	    text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        text.text = Global.GetBottles()+"";
	}
}
