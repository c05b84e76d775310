/*
 * Flip-book animation for a UI Image. Animate shows each sprite for animationSpeed seconds, and
 * when isLoop is set it starts a new copy of itself at the end. Start runs it once, and
 * animateSpriteFunc starts another run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimation : MonoBehaviour
{

    public Image image;
    public Sprite[] sprites;
    public float animationSpeed;
    public bool isLoop;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Animate());
    }

    // Update is called once per frame
    void Update()
    {
    }

    public IEnumerator Animate()
	{
		for (int i = 0; i < sprites.Length; i++)
		{
            image.sprite = sprites[i];
            yield return new WaitForSeconds(animationSpeed);
        }

        if(isLoop == true)
        {
            StartCoroutine(Animate());
        }

        
		
	}

    public void animateSpriteFunc()
    {
        StartCoroutine(Animate());
    }
}
