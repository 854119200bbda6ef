/*
 * Drives the in-game inventory panel. Refresh copies item flags and counts from the
 * InventoryDatabase into this component, and ShowCollectedItems then reveals the pictures of owned
 * weapons and of consumables with a count above zero. Each frame, Update reads the hover flags
 * that SetActiveCol and SetInactiveCol set from outside, moves and scales the shared cursor onto
 * the hovered slot, and swaps the description text. On a left click it switches weapon, triggers
 * the shield or spends a consumable. The Use methods check the count and any running effect,
 * decrement the count, write it back to the database, and start the effect on PlayerController or
 * MovingPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// Script for main logic of the inventory in the game
public class InventoryHandler : MonoBehaviour {

    /// Serialized fields to give inventory data at the beginning
    [SerializeField] private bool isBazookaCollected = false;
    [SerializeField] private bool isPistolCollected = false;
    [SerializeField] private bool isShieldCollected = false;

    [SerializeField] private int healthPacks = 0;
    [SerializeField] private int healthBoosts = 0; // increasing max hp
    [SerializeField] private int invinciblePotions = 0;
    [SerializeField] private int speedBoosts = 0;

    [SerializeField] private int attackBoosts = 0; // increasing burst-damage
    [SerializeField] private int attackSpeedups = 0; // drastically increase firerate

    /// <summary>
    /// Holds the persistent counts. The Use methods write each decrement back here, so the next
    /// Refresh does not bring back spent items.
    /// </summary>
    private InventoryDatabase inventoryDB;

    /// <summary>
    /// A single cursor object is shared by all slots, and Update moves and rescales it to whichever
    /// slot is hovered.
    /// </summary>
    private GameObject cursor;
    /// <summary>
    /// Slot pictures are found by name in Start and hidden at once. ShowCollectedItems activates
    /// them, and Update treats an active consumable picture as the sign that its slot is usable.
    /// </summary>
    private GameObject bazookaPic, pistolPic, shieldPic, healthPic, speedPic, healthUpPic, attackPic, invinciblePic, attackSpeedPic;
    private SoundManager sound;

    /// Booleans for checking if the mouse is over an item in the inventory
    private bool isMouseOverAK, isMouseOverBazooka, isMouseOverPistol, isMouseOverShield, isMouseOverHealth, isMouseOverSpeed, 
        isMouseOverHealthUp, isMouseOverAttack, isMouseOverInvincible, isMouseOverAttackSpeed, mouseOverInventory, shieldTried;

    /// <summary>
    /// Update replaces the text of this element with the hovered slot's description. Its starting
    /// text is saved in Start as the unmarked description.
    /// </summary>
    private Text description;
    // Descriptions showed in the inventory
    private static string unmarkedDescription, akDescription, bazookaDescription, pistolDescription,
        shieldDescription, healthPackDescription, speedBoostDescription, healthUpDescription, attackDescription,
        invincibleDescription, attackSpeedDescription;

    //Cursor-Size in the normal inventory and in the items-inventory
    private static Vector2 cursorScaleBig, cursorScaleSmall;

    private void Start(){
        // GameObject.Find only returns active objects, so the cursor, every picture and the
        // Description object must be active when Start runs. Each is hidden right after it is
        // found.
        sound = FindObjectOfType<SoundManager>();
        inventoryDB = FindObjectOfType<InventoryDatabase>();

        // Weapon slots use the larger cursor scale and consumable slots use the smaller one.
        cursorScaleBig = new Vector2(8.906579f, 8.906579f);
        cursorScaleSmall = new Vector2(6.415277f, 6.415277f);
        
        shieldTried = false;
        
        cursor = GameObject.Find("Curser");
        cursor.SetActive(false);

        bazookaPic = GameObject.Find("Bazooka-Pic");
        bazookaPic.SetActive(false);
        pistolPic = GameObject.Find("Pistol-Pic");
        pistolPic.SetActive(false);
        shieldPic = GameObject.Find("Shield-Pic");
        shieldPic.SetActive(false);
        healthPic = GameObject.Find("Health-Pic");
        healthPic.SetActive(false);
        speedPic = GameObject.Find("SpeedBoost-Pic");
        speedPic.SetActive(false);
        healthUpPic = GameObject.Find("Health+-Pic");
        healthUpPic.SetActive(false);
        attackPic = GameObject.Find("Attack-Pic");
        attackPic.SetActive(false);
        invinciblePic = GameObject.Find("Invincible-Pic");
        invinciblePic.SetActive(false);
        attackSpeedPic = GameObject.Find("AttackSpeed-Pic");
        attackSpeedPic.SetActive(false);
        
        description = GameObject.Find("Description").GetComponent<Text>();

        // This is captured before any hover changes the text, so Update can restore the panel's
        // default text whenever the mouse leaves the inventory.
        unmarkedDescription = description.text; // Cursor is not pointing at item
        akDescription = "Ah -- Die allzuverlässige AK-64. Für jede Situation gut geeignet.";
        bazookaDescription = "Eine grosse Waffe um grossen Schaden zu verursachen. Allerdings schlecht geeignet wenn du umzingelt bist.";
        pistolDescription = "Mit diesem schicken Teil kannst du ordentlich Schaden auf kurze Distanz raushauen!";
        shieldDescription = "Schild aktivieren => sicher fühlen\n...Bis du es nicht mehr bist... ";

        healthPackDescription = "Enthält alles zum verarzten.\nDer Klassiker, um deine Fehler wieder gut zu machen.";
        speedBoostDescription = "Durch diesen Trank bekommst du Hummeln im Arsch!";
        healthUpDescription =
            "Finde eines von vielen Organen, die dir bislang gefehlt haben.\nTransplantation mit inbegriffen.\nMacht dich resistenter gegen Schaden.";
        attackDescription = "Der mechanische Teil deines Körpers produziert mit diesem Trank endlich die Munition die du verdienst!\nSteigert die Effektivität deiner Waffen beachtlich.";
        invincibleDescription = "Dieser Trank der Unsterblichkeit ist der neue heisse Scheiss!\nTu was du willst solange er anhält.";
        attackSpeedDescription =
            "Dank dieses Wunders kann dein Gehirn den Befehl zum Trigger drücken doppelt so oft abschiessen!";
        
    }

    /// <summary>
    /// The blocks below run in order and each one may write description.text. The default text is
    /// set first when the mouse is outside the inventory. If several hover flags are true in one
    /// frame, the last matching block wins.
    /// </summary>
    private void Update(){
        if (mouseOverInventory){
            cursor.SetActive(true);
        }
        else{
            cursor.SetActive(false);
            description.text = unmarkedDescription;
        }
        
        // The AK slot has no collected flag, so it is always selectable. A left click in a frame
        // where the slot is hovered switches the weapon and plays the switch sound.
        if (isMouseOverAK){
            cursor.transform.localPosition = new Vector2(-5.2f, 1.93f);
            cursor.transform.localScale = cursorScaleBig;
            description.text = akDescription;
            
            if (Input.GetMouseButtonDown(0)){
                PlayerController.instance.SetPlayerWeapon("AK");
                sound.Play("SwitchWeapon");
            }
        }
        // The bazooka, pistol and shield slots react only when both the collected flag from the
        // last Refresh and the matching hover flag are true.
        if (isBazookaCollected && isMouseOverBazooka){
            cursor.transform.localPosition = new Vector2(-5.2f, -0.15f);
            cursor.transform.localScale = cursorScaleBig;
            description.text = bazookaDescription;

            if (Input.GetMouseButtonDown(0)){
                PlayerController.instance.SetPlayerWeapon("Bazooka");
                sound.Play("SwitchWeapon");
            }
        }
        if (isPistolCollected && isMouseOverPistol){
            cursor.transform.localPosition = new Vector2(-3.36f, 0.9f);
            cursor.transform.localScale = cursorScaleBig;
            description.text = pistolDescription;
            
            if (Input.GetMouseButtonDown(0)){
                PlayerController.instance.SetPlayerWeapon("Pistol");
                sound.Play("SwitchWeapon");
            }
        }
        if(isShieldCollected && isMouseOverShield){
            cursor.transform.localPosition = new Vector2(-3.37f, -1.22f);
            cursor.transform.localScale = cursorScaleBig;
            // After a click on a recharging shield, shieldTried keeps the recharge message on
            // screen instead of the plain description until the shield has recharged.
            if (!PlayerController.instance.shieldDamaged || !shieldTried){
                description.text = shieldDescription;
            }
            // Example: while the shield recharges, a click sets shieldTried and shows the
            // remaining seconds. Later frames keep that message because both conditions above are
            // true. A click once shieldDamaged is false uses the shield and clears shieldTried
            // again.
            if (Input.GetMouseButtonDown(0)){
                if (!PlayerController.instance.shieldDamaged){
                    PlayerController.instance.UseShield();
                    shieldTried = false;
                }
                else{
                    shieldTried = true;
                    description.text = "Schild ist wieder in " + PlayerController.instance.GetShieldTimer() +
                        " Sekunden aufgeladen.";
                }
            }
                
        }
        // Consumable slots only react once ShowCollectedItems has activated their picture, which
        // happens when the count was above zero at the last Refresh.
        if (healthPic.activeSelf){
            // The count label is rewritten every frame while the picture is active, so it follows
            // each use at once. A slot whose count reaches zero stays visible and shows 0x, and
            // the count check in its Use method then refuses further use.
            GameObject.Find("Item1").GetComponent<Text>().text = "Erste Hilfe Kit\n" + healthPacks + "x";
            if (isMouseOverHealth){
                cursor.transform.localPosition = new Vector2(-0.33f, 2.23f);
                cursor.transform.localScale = cursorScaleSmall;
                description.text = healthPackDescription;

                if (Input.GetMouseButtonDown(0)){
                    UseHealthPack();
                    // The sound is played on every click, whether or not UseHealthPack actually
                    // consumed a pack.
                    sound.Play("Box");
                }
            }
        }
        // Each consumable slot follows the same pattern: its own label object from Item1 to Item6,
        // the cursor placed at that slot's fixed local position with the small scale, and the
        // matching Use method on click.
        if (speedPic.activeSelf){
            GameObject.Find("Item2").GetComponent<Text>().text = "Tempotrank\n" + speedBoosts + "x";
            if (isMouseOverSpeed){
                cursor.transform.localPosition = new Vector2(0.98f, 1.49f);
                cursor.transform.localScale = cursorScaleSmall;
                description.text = speedBoostDescription;

                if (Input.GetMouseButtonDown(0)){
                    UseSpeedBoostBuff();
                    sound.Play("Drink");
                }
            }
        }
        if(healthUpPic.activeSelf){
            GameObject.Find("Item3").GetComponent<Text>().text = "Extra Organ\n" + healthBoosts + "x";
            if (isMouseOverHealthUp){
                cursor.transform.localPosition = new Vector2(-0.33f, 0.75f);
                cursor.transform.localScale = cursorScaleSmall;
                description.text = healthUpDescription;

                if (Input.GetMouseButtonDown(0)){
                    UseHealthUpPack();
                    sound.Play("Box");
                }
            }
        }
        if (attackPic.activeSelf){
            GameObject.Find("Item4").GetComponent<Text>().text = "Powertrank\n" + attackBoosts + "x";
            if (isMouseOverAttack){
                cursor.transform.localPosition = new Vector2(0.98f, -0.01f);
                cursor.transform.localScale = cursorScaleSmall;
                description.text = attackDescription;

                if (Input.GetMouseButtonDown(0)){
                    UseAttackBoostBuff();
                    sound.Play("Drink");
                }
            }
        }
        if (invinciblePic.activeSelf){
            GameObject.Find("Item5").GetComponent<Text>().text = "Blubberwasser\n" + invinciblePotions + "x";
            if (isMouseOverInvincible){
                cursor.transform.localPosition = new Vector2(-0.33f, -0.76f);
                cursor.transform.localScale = cursorScaleSmall;
                description.text = invincibleDescription;

                if (Input.GetMouseButtonDown(0)){
                    UseInvincibilityBuff();
                    sound.Play("Drink");
                }
            }
        }
        if (attackSpeedPic.activeSelf){
            GameObject.Find("Item6").GetComponent<Text>().text = "Angriffsrausch\n" + attackSpeedups + "x";
            if (isMouseOverAttackSpeed){
                cursor.transform.localPosition = new Vector2(0.98f, -1.52f);
                cursor.transform.localScale = cursorScaleSmall;
                description.text = attackSpeedDescription;

                if (Input.GetMouseButtonDown(0)){
                    UseAttackSpeedBuff();
                    sound.Play("Drink");
                }
            }
        }
        
       // Hover flags last only one frame, so SetActiveCol must set them again before the next
       // Update for a slot to stay highlighted. mouseOverInventory is not touched here; only
       // SetInactiveCol clears it.
       DeactivateCollider();
    }
    
    /// Function for refreshing the inventory data when closed or opened
    public void Refresh(){
        // Re-finds the database and the pictures if the reference compares equal to null. Unity's
        // overloaded == also reports a destroyed object as null.
        if (inventoryDB == null){
            RegainReferences();
        }
        // Overwrites the local copies with the database values, so both hold the same counts
        // before the pictures are updated.
        isBazookaCollected = inventoryDB.isBazookaCollected;
        isPistolCollected = inventoryDB.isPistolCollected;
        isShieldCollected = inventoryDB.isShieldCollected;
        healthPacks = inventoryDB.healthPacks;
        healthBoosts = inventoryDB.healthBoosts;
        invinciblePotions = inventoryDB.invinciblePotions;
        speedBoosts = inventoryDB.speedBoosts;
        attackBoosts = inventoryDB.attackBoosts;
        attackSpeedups = inventoryDB.attackSpeedups;
        
        // Pictures are activated in a coroutine, so Refresh returns before any slot is shown.
        StartCoroutine(ShowCollectedItems());
    }

    private IEnumerator ShowCollectedItems(){
        // Activation waits until the end of the current frame.
        yield return new WaitForEndOfFrame();
        // This method only ever activates pictures. Hiding them happens in Start.
        if (isBazookaCollected){
            GameObject.Find("Weapon2").GetComponent<Text>().text = "Panzerfaust";
            bazookaPic.SetActive(true);
        }

        if (isPistolCollected){
            GameObject.Find("Weapon3").GetComponent<Text>().text = "Pistole";
            pistolPic.SetActive(true);
        }

        if (isShieldCollected){
            GameObject.Find("Weapon4").GetComponent<Text>().text = "Energieschild";
            shieldPic.SetActive(true);
        }

        // Consumable pictures need a count above zero. For example, healthPacks at 0 leaves
        // Health-Pic inactive, so its Update block, label and clicks stay off.
        if (healthPacks > 0){
            healthPic.SetActive(true);
        }

        if (speedBoosts > 0){
            speedPic.SetActive(true);
        }

        if (healthBoosts > 0){
            healthUpPic.SetActive(true);
        }

        if (attackBoosts > 0){
            attackPic.SetActive(true);
        }

        if (invinciblePotions > 0){
            invinciblePic.SetActive(true);
        }

        if (attackSpeedups > 0){
            attackSpeedPic.SetActive(true);
        }
    }

    /// fnc for regaining references from database and pic of weapons and items
    private void RegainReferences(){
        // GameObject.Find skips inactive objects, so each picture is found only if it is active at
        // this moment. Unlike in Start, nothing is deactivated here.
        inventoryDB = FindObjectOfType<InventoryDatabase>();
        
        bazookaPic = GameObject.Find("Bazooka-Pic");
        pistolPic = GameObject.Find("Pistol-Pic");
        shieldPic = GameObject.Find("Shield-Pic");
        healthPic = GameObject.Find("Health-Pic");
        speedPic = GameObject.Find("SpeedBoost-Pic");
        healthUpPic = GameObject.Find("Health+-Pic");
        attackPic = GameObject.Find("Attack-Pic");
        invinciblePic = GameObject.Find("Invincible-Pic");
        attackSpeedPic = GameObject.Find("AttackSpeed-Pic");
    }
    
    /// Functions for triggering the corresponding bool for each item based on their name
    public void SetActiveCol(string objectName){
        // The name is matched against the picture names used in Start plus AK-Pic. Any other name
        // sets no item flag but still marks the mouse as over the inventory.
        switch (objectName){
            case "AK-Pic":
                isMouseOverAK = true;
                break;
            case "Bazooka-Pic":
                isMouseOverBazooka = true;
                break;
            case "Pistol-Pic":
                isMouseOverPistol = true;
                break;
            case "Shield-Pic":
                isMouseOverShield = true;
                break;
            case "Health-Pic":
                isMouseOverHealth = true;
                break;
            case "SpeedBoost-Pic":
                isMouseOverSpeed = true;
                break;
            case "Health+-Pic":
                isMouseOverHealthUp = true;
                break;
            case "Attack-Pic":
                isMouseOverAttack = true;
                break;
            case "Invincible-Pic":
                isMouseOverInvincible = true;
                break;
            case "AttackSpeed-Pic":
                isMouseOverAttackSpeed = true;
                break;
        }
        mouseOverInventory = true;
    }
    
    /// Functions for triggering the corresponding bool for each item based on their name
    public void SetInactiveCol(string objectName){
        // Works as the mirror of SetActiveCol. Leaving any slot, or passing an unknown name,
        // clears mouseOverInventory, which hides the cursor and restores the default text on the
        // next Update.
        switch (objectName){
            case "AK-Pic":
                isMouseOverAK = false;
                break;
            case "Bazooka-Pic":
                isMouseOverBazooka = false;
                break;
            case "Pistol-Pic":
                isMouseOverPistol = false;
                break;
            case "Shield-Pic":
                isMouseOverShield = false;
                break;
            case "Health-Pic":
                isMouseOverHealth = false;
                break;
            case "SpeedBoost-Pic":
                isMouseOverSpeed = false;
                break;
            case "Health+-Pic":
                isMouseOverHealthUp = false;
                break;
            case "Attack-Pic":
                isMouseOverAttack = false;
                break;
            case "Invincible-Pic":
                isMouseOverInvincible = false;
                break;
            case "AttackSpeed-Pic":
                isMouseOverAttackSpeed = false;
                break;
        }
        mouseOverInventory = false;
    }
    
    /// fnc for resetting all bools used to check mouse-position
    private void DeactivateCollider(){
        isMouseOverAK = false;
        isMouseOverBazooka = false;
        isMouseOverPistol = false;
        isMouseOverShield = false;
        isMouseOverHealth = false;
        isMouseOverSpeed = false;
        isMouseOverHealthUp = false;
        isMouseOverAttack = false;
        isMouseOverInvincible = false;
        isMouseOverAttackSpeed = false;
    }
    
    /// Functions for utilising the single items 

    // variable for amount to heal the player for
    [SerializeField] private int healAmountHealthPack;

    /// <summary>
    /// Spends a pack only when one is left and the player is below max health. For example, with 2
    /// packs at 80 of 100 health it heals by healAmountHealthPack and leaves 1 pack both here and
    /// in the database. At 100 of 100 nothing changes.
    /// </summary>
    private void UseHealthPack(){
        if (healthPacks > 0 && PlayerController.instance.currentHealth < PlayerController.instance.maxHealth){
            PlayerController.instance.HealPlayer(healAmountHealthPack);
            healthPacks--;
            inventoryDB.healthPacks = healthPacks;
        }
    }

    // variable for amount by which the player's max health is increased
    [SerializeField] private int healthUpPackUpgradeAmount;
    /// <summary>
    /// Also adds the amount to the database's playerMaxHealth, so the raised maximum is kept there
    /// together with the reduced count.
    /// </summary>
    private void UseHealthUpPack(){
        if (healthBoosts > 0){
            PlayerController.instance.IncreaseMaxHealth(healthUpPackUpgradeAmount);
            healthBoosts--;
            inventoryDB.healthBoosts = healthBoosts;
            inventoryDB.playerMaxHealth += healthUpPackUpgradeAmount;
        }
    }

    // variables for the performance improving potion
    [SerializeField] private float fireRateOnPotion;
    [SerializeField] private float fireRatePotionDuration;

    /// <summary>
    /// Refused while an attack speed buff is running, so the effects do not stack and no potion is
    /// spent. The count is written back before the buff starts.
    /// </summary>
    private void UseAttackSpeedBuff(){
        if (attackSpeedups > 0 && !PlayerController.instance.attackSpeedActive){
            attackSpeedups--;
            inventoryDB.attackSpeedups = attackSpeedups;
            FindObjectOfType<PlayerController>().AttackSpeedBuff(fireRatePotionDuration, fireRateOnPotion);
        }
    }

    // variables for the attack-stat improving potion
    [SerializeField] private int attackBoostDamage;
    [SerializeField] private float attackBoostPotionDuration;

    /// <summary>
    /// Follows the same pattern as the attack speed buff: no second boost can be used while
    /// attackBoostActive is true.
    /// </summary>
    private void UseAttackBoostBuff(){
        if (attackBoosts > 0 && !PlayerController.instance.attackBoostActive){
            attackBoosts--;
            inventoryDB.attackBoosts = attackBoosts;
            FindObjectOfType<PlayerController>().AttackBoost(attackBoostPotionDuration, attackBoostDamage);
        }
    }

    // variable for the time in seconds the player got moveSpeedBuff
    [SerializeField] private float speedBoostSpeed;
    [SerializeField] private float speedBoostPotionDuration; //duration in seconds of the effect
    private void UseSpeedBoostBuff(){
        // Both the running check and the buff go to MovingPlayer rather than PlayerController.
        if (speedBoosts > 0 && !FindObjectOfType<MovingPlayer>().moveSpeedActive){
            speedBoosts--;
            inventoryDB.speedBoosts = speedBoosts;
            FindObjectOfType<MovingPlayer>().MoveSpeedBuff(speedBoostPotionDuration, speedBoostSpeed);
        }
    }

    // variable for the time in seconds the player becomes invincible
    [SerializeField] private float invincibilityPotionDuration;
    private void UseInvincibilityBuff(){
        // Blocked while invincibilityActive is true. Otherwise one potion is spent and the effect
        // lasts invincibilityPotionDuration seconds.
        if (invinciblePotions > 0 && !PlayerController.instance.invincibilityActive){
            invinciblePotions--;
            inventoryDB.invinciblePotions = invinciblePotions;
            FindObjectOfType<PlayerController>().InvincibilityBuff(invincibilityPotionDuration);
        }
    }
    
}
