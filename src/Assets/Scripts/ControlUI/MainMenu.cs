/*
 * Menu button handlers that load scenes by build index or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    public Scene MainGame;
    public Scene Credits;

    public MainMenu() //Konstruktor
    {

    }

    public void StartGame()
    {
        SceneManager.LoadScene(2);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void ShowCredits()
    {
        // Loads by build index, like StartGame.
        Application.LoadLevel(3);
    }


}
