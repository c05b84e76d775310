using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TalkingController : MonoBehaviour
{

    static TalkingController instance;
    public int talkingNumber = 0;
    public GameObject[] talkingInSchoolConversation;
    TalkingController() { }
    public static TalkingController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<TalkingController>();
            }
            return instance;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Each pass shows the next bubble, plays the clip with the same index, then waits 4 s.
    /// conversation needs at least as many clips as there are bubbles.
    /// </summary>
    IEnumerator TalkingAlgo()
    {
        while(talkingNumber < talkingInSchoolConversation.Length)
        {
            
            talkingInSchoolConversation[talkingNumber].SetActive(true);
            talkingInSchoolConversation[talkingNumber].GetComponent<TransitionScale>().playForward();
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.conversation[talkingNumber]);
            talkingNumber++;
            Debug.Log("talkingNumber" + talkingNumber);
            yield return new WaitForSeconds(4);
            // Fades every bubble shown so far that has a TransitionAlpha.
            for (int i = 0; i < talkingNumber; i++)
            {
                if (talkingInSchoolConversation[i].GetComponent<TransitionAlpha>() != null)
                {
                    talkingInSchoolConversation[i].GetComponent<TransitionAlpha>().playForward();

                }
            }

            // After the fifth bubble the counter goes back to 0, the next scene is set up and the
            // loop ends.
            if (talkingNumber == 5)
            {
                talkingNumber = 0;
                Invoke("StartNextScene",1);
                break;
            }
        }


    }

    void StartNextScene()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.veryFunny);
        // Leaves 4 s for the clip before the object is turned off. Turning it off also stops its
        // coroutines.
        Invoke("StartNextSceneFinal", 4);
    }

    void StartNextSceneFinal()
    {
        gameObject.SetActive(false);
    }

    public void CallTAlkingAlgo()
    {
        StartCoroutine(TalkingAlgo());
    }

}
