/*
 * Each frame copies the score into two texts and the held jump force into the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {


    public Slider slider;
    public Text paperScore;
    Text ScText;


    void Start()
    {
        ScText = GetComponent<Text>();
    }

    void Update()
    {

        ScText.text = Global.GetScore().ToString();
        slider.value = Player.force;
        paperScore.text = Global.GetScore().ToString();
    }
}
