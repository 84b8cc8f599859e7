/*
 * Button handlers for a menu: one loads the scene at build index 1, two swap which of two panels
 * is shown, and one quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    // Start Game, Exit Game, Credits Button Functions 
    public void StartGame()
    {
        SceneManager.LoadScene(1);
    }
    
    [SerializeField] GameObject[] pannels;

    public void OnCredits()
    {
        pannels[0].SetActive(false);
        pannels[1].SetActive(true);
    }

    public void OnBack()
    {
        pannels[0].SetActive(true);
        pannels[1].SetActive(false);
    }
    
    public void GameOver()
    {
        Application.Quit();
    }
}
