using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    public int currentCoins;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UIController.instance.CoinText.text = currentCoins.ToString();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseUnPause();
        }
    }

    public void SpendCoins(int amount)
    {
        currentCoins -= amount;
        UIController.instance.CoinText.text = currentCoins.ToString();
    }

    // Opens or closes the pause menu; time stands still and the inventory stays shut while it is open.
    public void PauseUnPause()
    {
        if (UIController.instance.pauseMenu.activeSelf)
        {
            UIController.instance.pauseMenu.SetActive(false);
            Time.timeScale = 1f;
            InventoryDatabase.instance.frozen = false;
        }
        else
        {
            UIController.instance.pauseMenu.SetActive(true);
            Time.timeScale = 0f;
            InventoryDatabase.instance.frozen = true;
        }
    }
}
