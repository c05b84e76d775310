/*
 * Fills a heart on the loading screen. A coroutine started in Start puts each sprite of
 * heartImageFill on heartFiller in turn, half a second apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public GameObject heartFly;
    public Image heartFiller;
    public Sprite[] heartImageFill;
    private int heartFillSpriteNumber = 0;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(HeartFillerMethod());
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator HeartFillerMethod()
    {
        while (heartFillSpriteNumber < heartImageFill.Length)
        {
            heartFiller.sprite = heartImageFill[heartFillSpriteNumber];
            yield return new WaitForSeconds(0.5f);
            // The index goes up after the wait, and the loop ends when it reaches Length, so the
            // last sprite stays shown. An empty array shows nothing.
            heartFillSpriteNumber++;
        }

    }
}
