using UnityEngine;

public class EndCam : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	// While Global.Lig holds, damping is lowered to 0.1. GameFail clears Lig.
	if(Global.Lig == true)
        {
            GetComponent<UnityStandardAssets._2D.Camera2DFollow>().damping = 0.1f;
        }
	}
}
