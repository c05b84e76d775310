using UnityEngine;

public class MovieScene : MonoBehaviour
{
    public GameObject movieLight;
    // Start is called before the first frame update
    void Start()
    {
        // Called by name, so the method must keep its name. The light turns on 3 seconds after
        // Start.
        Invoke("ActiveMovieLight", 3);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void ActiveMovieLight()
    {
        movieLight.SetActive(true);
    }


}
