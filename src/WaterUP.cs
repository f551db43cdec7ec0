using UnityEngine;

public class WaterUP : MonoBehaviour {

    public float WaterSpeed;
    public bool Finish;

	// Update is called once per frame
	void Update () {
        // Rises by WaterSpeed units per second of scaled time until the run is finished.
        if (!Finish)
        {
            transform.Translate(0, WaterSpeed * Time.deltaTime, 0);
        }
	}
}
