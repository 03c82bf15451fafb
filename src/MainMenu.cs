/*
 * Binds the menu buttons to handlers in Start: free play loads the scene named "Tutorial", options
 * hides the main panel and shows the options panel, and exit asks the application to quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour 
{
    public Button career;
    public Button freePlay;
    public Button options;
    public Button exit;

    public Scene freePlayScene;

    public GameObject mainMenu;
    public GameObject optionsMenu;

	// Use this for initialization
	void Start () 
    {
        career.onClick.AddListener(PlayCareer);
        freePlay.onClick.AddListener(PlayFree);
        options.onClick.AddListener(ShowOptions);
        exit.onClick.AddListener(ExitGame);
    }

    void Update()
    {

    }

    void PlayCareer()
    {
    }

    void PlayFree()
    {
        SceneManager.LoadScene("Tutorial");
    }

    /// <summary>
    /// OptionsMenu.ReturnToMenu reverses this swap on the same pair of panel objects.
    /// </summary>
    void ShowOptions()
    {
        mainMenu.SetActive(false);
        optionsMenu.SetActive(true);
    }

    void ExitGame()
    {
        Application.Quit();
    }
}
