/*
 * Central audio player with two AudioSources. BGM swaps its clip for background music, and oneshot
 * plays effects and voice lines taken from the named clip fields. Other scripts reach it through
 * Instance, which looks up the object in the scene the first time it is needed. On Start a
 * duplicate destroys itself, and otherwise the object lasts across scene loads.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    static SoundManager instance;
    public AudioSource BGM, oneshot;
    public AudioClip bgm, lastSceneBGM, partyDecorBGM, smsSceneBGM,weepingBGM;
    //OneShots
    public AudioClip weeping, better_now, getting_late, great, its_really_good, lovely, oh_god, previously, recap, title, yeah;
    public AudioClip scene1, scene2, scene3, sparkles, click,mobileBell;
    public AudioClip letsStart,congratz,giftOpen;
    public AudioClip firstSceneStartPopUp, secondSceneStartPopUp, thirdSceneStartPopUp, fourthSceneStartPopUp, fifthSceneStartPopUp, sixthSceneStartPopUp;
    public AudioClip popCorn, secondBG, grabGame, ending, veryFunny;
    public AudioClip[] conversation;
    public AudioClip tissueRub, towelRub;


    SoundManager() { }


    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SoundManager>();
            }
            return instance;
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        // The tag count includes this object. A count above one means another manager already
        // lives on, and since that one's Start has already run, only the newcomer is destroyed.
        if(GameObject.FindGameObjectsWithTag("SoundManager").Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Play_BGM(AudioClip clip)
	{

		// Setting the clip and calling Play starts from the beginning, even when it is the same
		// clip.
		BGM.clip = clip;
		BGM.Play();
	}

	public void Play_OneShot(AudioClip clip)
	{
		// Stopping first cuts off the line that is still playing, so two voice lines never
		// overlap.
		oneshot.Stop();
		oneshot.PlayOneShot(clip);
	}
}
