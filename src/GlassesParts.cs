/*
 * Lets a glasses part be dragged across the canvas and, when it touches its matching target,
 * counts it toward the cinema scene's glasses game. On a hit, the trigger callback updates
 * CinemaScene's counters, reveals and animates the target, and asks the scene to check for
 * completion. It also shows a particle briefly before the part is destroyed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GlassesParts : MonoBehaviour, IDragHandler, IBeginDragHandler {
    private Vector3 startPosition;
    private Canvas myCanvas;
    private Vector2 pos;
    public GameObject itemToCollideWith;
    private CinemaScene cinemaScene;
    public GameObject taskCompleteParticle;
    // Use this for initialization
    void Start() {
        cinemaScene = GameObject.FindObjectOfType<CinemaScene>();
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

    // Update is called once per frame
    void Update() {

    }

    public void OnBeginDrag(PointerEventData eventData) {
        startPosition = GetComponent<RectTransform>().position;
    }
    /// <summary>
    /// Follows Input.mousePosition rather than the event data: the screen point becomes a local
    /// point in the canvas rectangle, which is then turned back into a world position.
    /// </summary>
    public void OnDrag(PointerEventData eventData) {
        //get the relative position on the canvas
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos); //pass null in the 4th parameter for overlay camera         
        transform.position = myCanvas.transform.TransformPoint(pos); //assigning the pos transformed points to our object         
    }
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject == itemToCollideWith) {
            taskCompleteParticle.SetActive(true);
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
            // Invoked by name, so renaming ParticelDeactiveLocker breaks it. After 0.1 s it hides
            // the particle and destroys this part.
            Invoke("ParticelDeactiveLocker", 0.1f);
            print(cinemaScene.glassBlueSide + "BlueGlasses");
            print(cinemaScene.glassRedSide + "Glasses");
            // Part1 and Part3 add to the blue side; Part2 and any other name add to the red side.
            if (gameObject.name == "Part1") {
                cinemaScene.glassBlueSide += 1;
            }
            else if (gameObject.name == "Part2") {
                cinemaScene.glassRedSide += 1;
            }
            else if (gameObject.name == "Part3") {
                cinemaScene.glassBlueSide += 1;
            }
            else{
                cinemaScene.glassRedSide += 1;
            }
            other.GetComponent<Image>().enabled = true;
            other.GetComponent<TransitionRotate>().playForward();
            cinemaScene.CheckGlassGameComplete();
        }
    }
    void ParticelDeactiveLocker()
    {
        Debug.Log("tester");
        taskCompleteParticle.SetActive(false);
        Destroy(gameObject);
    }
}
