using UnityEngine.SceneManagement;
using UnityEngine;

/// Script for restart or back to mainmenu when winning or losing
public class winLoseScreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The scene names must match scenes included in the build settings. Loading replaces the
    /// current scene.
    /// </summary>
    public void restart(){
        SceneManager.LoadScene("Main");
    }

    public void returnToMainMenu(){
        SceneManager.LoadScene("MainMenu");
    }
}
