using UnityEngine;

/// <summary>
/// The cinema level (GameState.MovieScene): the 3D glasses, then the movie.
/// </summary>
public class CinemaScene : BaseMenu
{
    static CinemaScene instance;
    public GameObject lockButton, glassesGame, movie;
    // The parts placed on each side of the glasses.
    public int glassBlueSide, glassRedSide;

    public static CinemaScene Instance { get { return instance == null ? instance = FindObjectOfType<CinemaScene>() : instance; } }

    /// <summary>
    /// Called after each part lands. With two on each side the glasses are done and the movie starts.
    /// </summary>
    public void CheckGlassGameComplete()
    {
        if (glassBlueSide == 2 && glassRedSide == 2)
        {
            glassesGame.SetActive(false);
            movie.SetActive(true);
        }
    }
}
