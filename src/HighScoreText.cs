using UnityEngine;
using UnityEngine.UI;

public class HighScoreText : MonoBehaviour {
    Text text;
	// Use this for initialization
	void Start () {
	    text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // Redraws every frame because PlusScore can raise the best score mid-run.
        text.text = Global.GetHighscore() + "";
	}
}
