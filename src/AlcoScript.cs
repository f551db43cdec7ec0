using UnityEngine;
using UnityEngine.UI;

public class AlcoScript : MonoBehaviour {

    /// <summary>
    /// On while the alcometer slider on this object is full.
    /// </summary>
    public bool debuf
    {
        get
        {
            Slider slider = GetComponent<Slider>();
            return slider.value >= slider.maxValue;
        }
    }
}
