using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    public GameObject pauseMenu;

    public static UIController instance;

    public string mainMenu;

    public Text CoinText;

    void Awake()
    {
        // The last instance to wake overwrites this; there is no duplicate check or
        // DontDestroyOnLoad here.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Resume()
    {
        LevelManager.instance.PauseUnPause();
        return;
    }

    public void ReturnToMainMenu()
    {
        // Resets the time scale first, since pausing may have set it to 0 and the loaded scene
        // would otherwise start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(mainMenu);
    }
}
