/*
 * Runs the popcorn mini game. Three seconds after Start it spawns one of two corn prefabs at a
 * random spawn point, again and again. Each CheckCornsBlasted call counts a blast and fills the
 * progress bar a little more. After ten blasts it stops spawning and hides itself one second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopCornMiniGame : MonoBehaviour
{

    static PopCornMiniGame instance;
    public GameObject corn1, corn2;
    public int cornsBlasted = 0;
    public Transform[] spawnPoints;
    public Image progressBar;
    PopCornMiniGame() { }
    public static PopCornMiniGame Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<PopCornMiniGame>();
            }
            return instance;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // The repeat interval is drawn once, between 2 and 4 seconds, and is then used for every
        // spawn.
        InvokeRepeating("SpawnCorns", 3, Random.Range(2f, 4f));
    }

    // Update is called once per frame
    void Update()
    {
    }

    void SpawnCorns()
    {
        int randomCorn = Random.Range(0,2);
        if(randomCorn == 0)
        {
            Instantiate(corn1, spawnPoints[Random.Range(0, spawnPoints.Length)]);
        }
        else
        {
            Instantiate(corn2, spawnPoints[Random.Range(0, spawnPoints.Length)]);
        }
    }

    public void CheckCornsBlasted()
    {
        cornsBlasted++;
        progressBar.fillAmount += 0.1f;
        // Ten calls add 0.1 each and bring fillAmount from 0 to 1.
        if(cornsBlasted >= 10)
        {
            CancelInvoke("SpawnCorns");
            Invoke("PopMenu", 1);
        }
    }

    void PopMenu()
    {
        this.gameObject.SetActive(false);
    }
}
