/*
 * Destroys the parent object once its renderer has left the camera view and the camera is more
 * than 12.5 units from the parent.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Drawn : MonoBehaviour {

    float timer = 0;
    bool visible = true;
    public GameObject cam;

    // Update is called once per frame
    void Update () {

        if (!visible)
        {
            if (Vector3.Distance(cam.transform.position, transform.parent.position) > 12.5f)
                Destroy(transform.parent.gameObject);
        }

    }

    void OnBecameInvisible()
    {
        visible = false;
    }

}
