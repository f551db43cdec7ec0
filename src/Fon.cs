using UnityEngine;
using UnityEngine.UI;

public class Fon : MonoBehaviour
{

    public Image fon;

    // Update is called once per frame
    void Update()
    {
        // Moves 25 units per unit of player height, offset by -760. For example, player y 2 gives
        // -810. SetPlayer must have run first.
        gameObject.transform.localPosition = new Vector3(0, -Global.GetPlayer().transform.position.y * 25 - 760, 0);
    }
}
