using UnityEngine;

public class EndCanvas : MonoBehaviour {

    
    // Update is called once per frame
    void Update () {
	    // Brings the canvas to 2 units from its camera on fail. This only matters in Screen Space
	    // - Camera mode.
	    if(Global.gameStage() == Global.GameStage.Fail)
        {
            GetComponent<Canvas>().planeDistance = 2;
        }
	}
}
