/*
 * Shows a lightning image at a random place, angle and mirroring every 3 to 6 seconds, and hides
 * it one second after each flash.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System;



public class Lightning : MonoBehaviour
{
    Image LightImg;
    float timer;
    int randomTimer;
    // Use this for initialization
    void Start()
    {
        LightImg = GetComponent<Image>();
        // Integer Range excludes 7, giving 3, 4, 5 or 6 seconds.
        randomTimer = Random.Range(3, 7);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // A fresh whole-number threshold of 3 to 6 seconds is drawn after each flash, so flash
        // spacing varies.
        if (timer > randomTimer)
        {
            ligtningFlash();
            timer = 0;
            randomTimer = Random.Range(3, 7);
        }

        // The timer was reset at the flash, so the image stays visible for one second.
        if (timer > 1f)
            LightImg.enabled = false;
    }

    void ligtningFlash()
    {

        // Rotation is reset before the new angle is set. Position and angle use integer Range, so
        // x is a whole number from -300 to 299.
        LightImg.rectTransform.localRotation = new Quaternion(0, 0, 0, 1);
        float randomX = Random.Range(-300, 300);
        float randomY = Random.Range(0, -70);
        float randomAngle = Random.Range(-50, 50);
        int mirror = Random.Range(0, 2);
        float dy = Random.Range(40f, 60f);
        float dx = Random.Range(300f, 500f);

        LightImg.rectTransform.localPosition = new Vector3(randomX, randomY, 0);
        LightImg.rectTransform.rotation = Quaternion.Euler(0, 0, randomAngle);
        LightImg.rectTransform.sizeDelta = new Vector2(80, 280);

        // Mirroring negates the current scale, so the sign carries over between flashes instead of
        // resetting.
        if (mirror > 0)
        {
            Vector3 localScale = LightImg.rectTransform.localScale;
            localScale.x *= -1;
            LightImg.rectTransform.localScale = localScale;
        }
        LightImg.enabled = true;
    }
}
