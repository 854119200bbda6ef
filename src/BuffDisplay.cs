using System.Collections;
using UnityEngine;

/// Shows an icon for each running potion buff
public class BuffDisplay : MonoBehaviour
{
    public static BuffDisplay instance;

    [SerializeField] private GameObject attackSpeedIcon, invincibilityIcon, attackBoostIcon;

    void Awake()
    {
        instance = this;
    }

    public IEnumerator AttackSpeedPotionDurationDisplay(float duration)
    {
        return ShowIcon(attackSpeedIcon, duration);
    }

    public IEnumerator InvincibilityPotionDisplay(float duration)
    {
        return ShowIcon(invincibilityIcon, duration);
    }

    public IEnumerator AttackBoostPotionDurationDisplay(float duration)
    {
        return ShowIcon(attackBoostIcon, duration);
    }

    IEnumerator ShowIcon(GameObject icon, float duration)
    {
        icon.SetActive(true);
        yield return new WaitForSeconds(duration);
        icon.SetActive(false);
    }
}
