using UnityEngine;
using UnityEngine.SceneManagement;

/// Script for the washing machine boss: each quarter of its health lost shows the next look
public class BossController : MonoBehaviour
{
    [SerializeField] private int health;
    [SerializeField] private GameObject puddle;

    private int startHealth;

    void Start()
    {
        startHealth = health;
    }

    public void DamageEnemy(int damage)
    {
        health -= damage;
        ShowHurtingOfWashmachine looks = ShowHurtingOfWashmachine.Instance;
        // State n is reached once health is down to (4 - n) quarters; 4 is the dead look.
        while (looks.State < 4 && health <= startHealth * (3 - looks.State) / 4)
        {
            looks.nextState();
            if (health > 0)
            {
                looks.CreatePuddle();
                Instantiate(puddle, transform.position, Quaternion.identity);
            }
        }
        if (health <= 0)
        {
            SceneManager.LoadScene("WinScreen");
        }
    }
}
