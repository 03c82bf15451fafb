/*
 * Mirrors graphics settings between UI dropdowns and toggles and Unity's QualitySettings and
 * Screen. Start hooks up Apply and Back and loads the current quality level, antialiasing,
 * fullscreen and queued-frame state into the controls. ApplySettings reads the controls back,
 * turns dropdown indexes into fixed refresh rates and resolutions, and sends the screen changes in
 * one Screen.SetResolution call. ReturnToMenu swaps back to the main menu panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour 
{
    public GameObject optionsMenu;
    public GameObject mainMenu;
    public Dropdown quality;
    public Dropdown aa;
    public Dropdown refreshRate;
    public Dropdown screenResolution;
    public Toggle tripleBuffering;
    public Toggle anisotropicFiltering;
    public Toggle fullscreen;
    public Button apply;
    public Button back;
    /// <summary>
    /// Seeded from the current screen size in Start, so Apply with an unlisted resolution index
    /// sends the last stored size again.
    /// </summary>
    public int height = 0;
    public int width = 0;
    /// <summary>
    /// Holds the last chosen rate; it stays 0 until Apply sees a refresh index from 0 to 2.
    /// </summary>
    public int refreshRateValue = 0;
    private int[] aaSamples = { 0, 2, 4, 8 };
    
    
	// Use this for initialization
	void Start () 
    {
        apply.onClick.AddListener(ApplySettings);
        back.onClick.AddListener(ReturnToMenu);

        width = Screen.width;
        height = Screen.height;
        quality.value = QualitySettings.GetQualityLevel();
        // Antialiasing is a sample count (0, 2, 4 or 8); the dropdown lists them in that order.
        aa.value = System.Array.IndexOf(aaSamples, QualitySettings.antiAliasing);
        fullscreen.isOn = Screen.fullScreen;
        // Any positive queued-frame count reads as triple buffering on; Apply writes back exactly
        // 3 or 0.
        if (QualitySettings.maxQueuedFrames > 0)
            tripleBuffering.isOn = true;
        else
            tripleBuffering.isOn = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
    void ApplySettings()
    {
        // The level goes first because SetQualityLevel applies that level's own settings; the
        // lines after it then override antialiasing, anisotropic filtering and queued frames.
        QualitySettings.SetQualityLevel(quality.value);
        // The chosen index picks the sample count, so index 2 means 4 samples.
        QualitySettings.antiAliasing = aaSamples[aa.value];
        if (anisotropicFiltering.isOn)
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
        else
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        if (tripleBuffering.isOn)
            QualitySettings.maxQueuedFrames = 3;
        else
            QualitySettings.maxQueuedFrames = 0;
        // Index 0, 1 or 2 gives 60, 75 or 120 Hz; any other index keeps the previous value.
        if (refreshRate.value == 0)
            refreshRateValue = 60;
        else if (refreshRate.value == 1)
            refreshRateValue = 75;
        else if (refreshRate.value == 2)
            refreshRateValue = 120;

        // Each index picks a fixed size, e.g. index 4 gives 1366×768; an index above 7 keeps the
        // current width and height.
        if(screenResolution.value == 0)
        {
            width = 640;
            height = 480;
        }
        else if(screenResolution.value == 1)
        {
            width = 800;
            height = 600;
        }
        else if (screenResolution.value == 2)
        {
            width = 1024;
            height = 768;
        }
        else if (screenResolution.value == 3)
        {
            width = 1280;
            height = 1024;
        }
        else if (screenResolution.value == 4)
        {
            width = 1366;
            height = 768;
        }
        else if (screenResolution.value == 5)
        {
            width = 1280;
            height = 720;
        }
        else if (screenResolution.value == 6)
        {
            width = 1920;
            height = 1080;
        }
        else if (screenResolution.value == 7)
        {
            width = 2560;
            height = 1440;
        }
        // Fullscreen is read straight from the toggle, so size, fullscreen and refresh rate all
        // take effect in this single call.
        Screen.SetResolution(width, height, fullscreen.isOn, refreshRateValue);
    }
    void ReturnToMenu()
    {
        optionsMenu.SetActive(false);
        mainMenu.SetActive(true);
    }
}
