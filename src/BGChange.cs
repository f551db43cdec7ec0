/*
 * Slides the Bg image toward x = -800 while playing and toward x = -1600 after failure, lerping
 * from this object's own local position with t = deltaTime*10 each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGChange : MonoBehaviour {

    public Image Bg;
	
	// Update is called once per frame
	void Update () {
	if(Global.gameStage() == Global.GameStage.Playing)
        {
            Bg.transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(-800,0,0), Time.deltaTime * 10);
        }

    if (Global.gameStage() == Global.GameStage.Fail)
    {
      Bg.transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(-1600, 0, 0), Time.deltaTime * 10);
    }
	}
}
