using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;

    [SerializeField]
    private float invincibilityTimeOnHit;


    public int currentHealth;
    public Material healthmaterial;
    public int maxHealth;
    public float firerate;
    [HideInInspector]
    public bool attackSpeedActive;
    [HideInInspector]
    public bool attackBoostActive;
    [HideInInspector]
    public bool invincibilityActive;


    public bool frozen;
    bool oldFrozen;
    float oldFirerate;

    string activeWeapon;
    float relativeHealth;
    bool invincible;

    WeaponAim weapon;
    public int weaponDamage;

    public bool shieldDamaged;
    float shieldTimer;
    bool shieldActivated;
    Animator shieldAnimator;

    GameObject shield;

    int shieldHealth;
    MovingPlayer playerMov;

    private SoundManager sound;

    private void Awake()
    {
        // The last PlayerController to wake becomes the shared instance that bullets and puddles
        // use.
        instance = this;
    }

    void Start()
    {
        StartCoroutine(GetSoundManager());
        InventoryDatabase data = FindObjectOfType<InventoryDatabase>();
        playerMov = FindObjectOfType<MovingPlayer>();

        if (data == null) // No saved inventory data exists, so the player starts with default values
        {
            currentHealth = maxHealth;
            activeWeapon = "AK";
        }
        else
        {
            maxHealth = data.playerMaxHealth; // Initialize the players maxhealth to match the value fetched from data
            currentHealth = data.playerHealth;
            activeWeapon = data.playerWeapon;
            // Waits one frame before setting the weapon so that other objects' Start has run
            // first.
            StartCoroutine(StartWeapon());
        }
        //Shield constants
        shieldDamaged = false;
        shieldTimer = 15;
        shieldHealth = 5;
        shield = GameObject.Find("EnergyShield");
        shieldAnimator = shield.GetComponent<Animator>();
        shield.SetActive(false);

        weapon = FindObjectOfType<WeaponAim>();
        oldFrozen = frozen = false;
        // Both copies are set to the same value so Update does not push a firerate change on the
        // first frame; StartWeapon later changes firerate and triggers that push.
        oldFirerate = firerate = 0.3f;
    }

    private IEnumerator GetSoundManager()
    {
        // SoundManager is looked up after a one second delay; until then, or in a scene without
        // one, the shield works without its sound.
        yield return new WaitForSeconds(1);
        sound = FindObjectOfType<SoundManager>();
    }
    private IEnumerator StartWeapon()
    {
        yield return new WaitForEndOfFrame();
        SetPlayerWeapon(activeWeapon);
    }
    // Update is called once per frame.
    void Update()
    {
        //Working with material (GUI)
        relativeHealth = (float)currentHealth / maxHealth;
        healthmaterial.SetFloat("_Health", relativeHealth);

        // Pushes firerate to the weapon only when it changed, so buffs and weapon switches just
        // write the field.
        if (oldFirerate!=firerate)
        {
            weapon.SetFirerate(firerate);
            oldFirerate = firerate;
        }
        // Freeze state toggles on each change, so weapon and movement must start unfrozen to stay
        // in sync.
        if (oldFrozen!=frozen)
        {
            weapon.switchFreezeState();
            playerMov.switchFreezeState();
            oldFrozen = frozen ;
        }
        if (shieldDamaged)
        {
            shieldTimer -= Time.deltaTime;

            if (shieldTimer <= 0)
            {
                shieldTimer = 15;
                shieldDamaged = false;
            }
        }
    }
    
    public int GetShieldTimer()
    {
        return (int)shieldTimer;
    }

    public void SetPlayerWeapon(String weaponName)
    {
        playerMov.SetWeapon(weaponName);
        activeWeapon = weaponName;
        // Unknown names keep the previous damage and firerate but still become the active weapon.
        if (weaponName.Equals("AK"))
        {
            weaponDamage = 25;
            firerate = 0.3f;
        } else if (weaponName.Equals("Bazooka"))
        {
            weaponDamage = 100;
            firerate = 1f;
        }else if (weaponName.Equals("Pistol"))
        {
            weaponDamage = 35;
            firerate = 0.5f;
        }
    }

    //Returns active weapon
    public String getPlayerWeapon()
    {
        return activeWeapon;
    }

    // Takes damage to the player
    public void DamagePlayer(int damageToGive)
    {
        if (!invincible)
        {
            currentHealth = currentHealth - damageToGive;

            // On death inventory data is wiped before the lose scene loads; no invincibility is
            // started.
            if (currentHealth <= 0) // You are flatlined
            {
                gameObject.SetActive(false);
                GameObject.Find("InventoryData")?.GetComponent<InventoryDatabase>().DeleteAllData();
                SceneManager.LoadScene("LoseScreen");
            }else
            {
                StartCoroutine(Invincibility(invincibilityTimeOnHit));
            }
        }
    }


    IEnumerator Invincibility(float duration)
    {
        invincible = true;
        yield return new WaitForSeconds(duration);
        // An invincibility potion drunk meanwhile keeps the player invincible until it ends.
        invincible = invincibilityActive;
    }

    IEnumerator InvincibilityPotion(float duration)
    {
        invincible = true;
        yield return new WaitForSeconds(duration);
        invincible = false;
        invincibilityActive = false;
    }

    // Heals the player
    public void HealPlayer(int healAmount)
    {
        currentHealth = currentHealth + healAmount;
        if (currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }
    }

    public void IncreaseMaxHealth(int amount)
    {
        maxHealth = maxHealth + amount;
        // Raising max health also refills the player to full.
        currentHealth = maxHealth;
    }

    public void AttackSpeedBuff(float duration, float fireRate)
    {
        attackSpeedActive = true;
        float fireRateOld = firerate;
        firerate = fireRate;
        StartCoroutine(AttackSpeedPotionDuration(duration,fireRateOld));
        StartCoroutine(BuffDisplay.instance.AttackSpeedPotionDurationDisplay(duration));
    }
    IEnumerator AttackSpeedPotionDuration(float duration, float fireRateOld)
    {
        yield return new WaitForSeconds(duration);
        // The buff ends by resetting the firerate to the weapon default, so fireRateOld is not
        // used, and a weapon swap during the buff also cancels it. The damage is kept, so a
        // running attack boost goes on.
        int damage = weaponDamage;
        SetPlayerWeapon(activeWeapon);
        weaponDamage = damage;
        attackSpeedActive = false;
    }


    public void InvincibilityBuff(float invincibilityPotionDuration)
    {
        invincibilityActive = true;
        StartCoroutine(InvincibilityPotion(invincibilityPotionDuration));
        StartCoroutine(BuffDisplay.instance.InvincibilityPotionDisplay(invincibilityPotionDuration));
    }

    public void AttackBoost(float attackBoostPotionDuration, int attackBoostDamage)
    {
        attackBoostActive = true;
        int oldDamage = weaponDamage;
        // attackBoostDamage is a multiplier, not an addition: 25 with a 2 boost gives 50.
        weaponDamage *= attackBoostDamage;
        StartCoroutine(AttackBoostPotionDuration(attackBoostPotionDuration,oldDamage));
        StartCoroutine(BuffDisplay.instance.AttackBoostPotionDurationDisplay(attackBoostPotionDuration));
    }

    IEnumerator AttackBoostPotionDuration(float duration,int oldDamage)
    {
        yield return new WaitForSeconds(duration);
        // Reapplying the weapon drops the multiplied damage; oldDamage is not used. The firerate
        // is kept, so a running attack speed buff goes on.
        float rate = firerate;
        SetPlayerWeapon(activeWeapon);
        firerate = rate;
        attackBoostActive = false;
    }

    public void UseShield()
    {
        if (shieldActivated)
        {
            if (sound != null)
            {
                sound.Stop("Shield");
            }
            shield.SetActive(false);
            shieldActivated = false;
        }
        else
        {
            if (sound != null)
            {
                sound.Play("Shield");
            }
            shield.SetActive(true);
            shieldActivated = true;
            shieldAnimator.Play("ActivateShield");
        }
    }

    public void DamageShield(int damage)
    {
        // The shield absorbs 5 damage, then breaks and stays on cooldown for 15 seconds, counted
        // in Update.
        shieldHealth -= damage;
        if (shieldHealth <= 0)
        {
            if (sound != null)
            {
                sound.Stop("Shield");
            }
            shieldHealth = 5;
            shieldActivated = false;
            shield.SetActive(false);
            shieldDamaged = true;
        }
    }
}
