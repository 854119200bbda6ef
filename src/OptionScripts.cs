using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class OptionScripts : MonoBehaviour
{
    public Dropdown resolution;
    public Toggle tog;
    public Text t;
    public Slider sl;

    /// <summary>
    /// These statics outlive scene loads, so the options scene reads what initializeOptions loaded
    /// or applyChanges last set.
    /// </summary>
    private static string resolutionString;
    private static bool fullscreenBool;
    private static float volumeFloat;

    void Start()
    {
        setResolutionList();
        setFullscreen();
        setSoundSettings();
    }

    // Update is called once per frame
    void Update()
    {
    }

    // This method is called at the end of SoundManager.Start in the start scene and is used to initialize the correct resolution.
    public static void initializeOptions()
    {
        // The saved or default value is always "widthxheight", so splitting on 'x' gives exactly
        // two parts; TryParse leaves 0 if a part is not a number.
        resolutionString = PlayerPrefs.GetString("Resolution", Screen.currentResolution.width + "x" + Screen.currentResolution.height);
        string[] newResolution = resolutionString.Split('x');
        int.TryParse(newResolution[0], out int widthInt);
        int.TryParse(newResolution[1], out int heightInt);
        if (PlayerPrefs.GetInt("Fullscreen", 0) == 0) // Weirdly enough, the PlayerPrefs class doesnt have a 'Bool' class so an int class does. Therefore 0 = false and 1 = true
        {
            fullscreenBool = false;
        }
        else
        {
            fullscreenBool = true;
        }

        // Set the resolution based on the saved data if it exists otherwise it uses the default which is the monitor resolution.
        Screen.SetResolution(widthInt, heightInt, fullscreenBool);

        // This part handles the masterslider (Volume)
        volumeFloat = PlayerPrefs.GetFloat("Volume", 0.5f); // Volume is half of the slider initially.

        // Every sound gets the same saved volume here, ignoring each Sound's own volume, unlike
        // changeVolume which scales s.volume by the slider.
        foreach (Sound s in SoundManager.instance.sounds)
        {
            s.source.volume = volumeFloat;
        }
        SoundManager.instance.volumeMultiplier = volumeFloat;
    }

    // This method sets the dropdown element to give correct choice of resolution based on the monitor running the program.
    public void setResolutionList()
    {
        Resolution[] resolutions = Screen.resolutions;
        List<string> resolutionLists = new List<string>();
        resolution.ClearOptions();

        // Stays 0 when no listed resolution matches, so the first dropdown entry is shown in that
        // case.
        int currentResolutionIndex = 0;
        int widthInt = 0;
        int heightInt = 0;

        // This if sentence checks if a resolution was already chosen. If it was it translates it to integers so that the correct resolution can be chosen from the dropdownlist
        if (resolutionString != null)
        {
            string[] oldResolution = resolutionString.Split('x');
            int.TryParse(oldResolution[0], out widthInt);
            int.TryParse(oldResolution[1], out heightInt);
        }

        for (int i = 0; i < resolutions.Length; i++)
        {
            // The entry text uses the same "widthxheight" format that applyChanges splits back
            // into numbers, so both must change together.
            resolutionLists.Add(resolutions[i].width + "x" + resolutions[i].height); // Add the string of each possible resolution, given the monitor

            // if statement to determine which resolution to set as active default in the dropbox
            if ((widthInt == 0) && (heightInt == 0)) // The monitors resolution is used as the default if this is the case
            {
                if (Screen.currentResolution.width == resolutions[i].width)
                {
                    if (Screen.currentResolution.height == resolutions[i].height)
                    {
                        currentResolutionIndex = i;
                    }
                }
            } else
            {
                if ((widthInt == resolutions[i].width) && (heightInt == resolutions[i].height))
                {
                    currentResolutionIndex = i;
                }
            }
        }
        resolution.AddOptions(resolutionLists);
        // Setting the value before refreshList matters, because refreshList reads the label from
        // options[value].
        resolution.value = currentResolutionIndex;
        refreshList();
    }

    // Refreshes the list of resolutions upon clicking it
    public void refreshList()
    {
        resolution.RefreshShownValue();
        // Throws if the dropdown has no options, for example when Screen.resolutions is empty.
        t.text = resolution.options[resolution.value].text;
    }

    // This method sets the fullscreen toggle to default
    private void setFullscreen()
    {
        tog.isOn = fullscreenBool;
    }


    // This method sets the volume(master) slider to default
    private void setSoundSettings()
    {
        sl.value = volumeFloat;
    }

    // This method changes the volume of the background ambience sound "BackgroundWallpaper". This is due to it not being a sound effect and should therefore not be affected by the "SFX" slider.
    public void changeVolume()
    {
        // The name is matched exactly as written here; if no sound has this name, Find returns
        // null and the next line throws.
        Sound s = System.Array.Find(SoundManager.instance.sounds, sound => sound.name == "BackgroundWalpaper");
        s.source.volume = s.volume * sl.value;
    }

    // Applies and saves the chosen settings when the apply button is pressed
    public void applyChanges()
    {
        //Apply the selected resolution
        resolutionString = resolution.options[resolution.value].text;
        string[] newResolution = resolutionString.Split('x');
        int.TryParse(newResolution[0], out int widthInt);
        int.TryParse(newResolution[1], out int heightInt);
        fullscreenBool = tog.isOn;

        // Set the resolution and the resolution choice as a saved data if the player has confirmed their choice
        Screen.SetResolution(widthInt, heightInt, fullscreenBool);
        PlayerPrefs.SetString("Resolution", resolutionString);
        // Fullscreen is stored as 0 or 1 because PlayerPrefs has no bool, matching the read in
        // initializeOptions.
        if (tog.isOn == false)
        {
            PlayerPrefs.SetInt("Fullscreen", 0);
        } else
        {
            PlayerPrefs.SetInt("Fullscreen", 1);
        }

        // Set the volumeSFX to the chosen volume(which is also saved)
        Debug.Log(sl.value);
        PlayerPrefs.SetFloat("Volume", sl.value);

        // The slider value is saved and also handed to SoundManager as its multiplier; the sound
        // sources themselves are not updated here.
        SoundManager.instance.volumeMultiplier = sl.value;
    }

    // The exit option button.
    public void returnToMainMenu()
    {
        // Load main menu here
        SceneManager.LoadScene("MainMenu");
    }
}
