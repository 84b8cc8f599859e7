using UnityEngine;

public class GameOverScreen : MonoBehaviour
{
    // To reset the game if player lose 
    public void Retry()
    {
        // Loads scene index 0 in the build settings, restarting from the first scene.
        Application.LoadLevel(0);
    }

}
