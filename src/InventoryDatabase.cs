/*
 * Holds the player's weapon, health, collected items and consumable counts on one object that
 * survives scene loads. It also shows or hides the Inventory UI on Jump. After each load it finds
 * the Inventory and its InventoryHandler again and leaves the Inventory hidden until switchState
 * shows it.
 */
using UnityEngine;

public class InventoryDatabase : MonoBehaviour
{
    public string playerWeapon = "AK";

    public int playerMaxHealth = 10;

    public int playerHealth = 10;

    public bool frozen = false;

    public bool isBazookaCollected;
    public bool isPistolCollected;
    public bool isShieldCollected;

    public int healthPacks = 0;
    public int healthBoosts = 0;
    public int invinciblePotions = 0;
    public int speedBoosts = 0;
    public int attackBoosts = 0;
    public int attackSpeedups = 0;

    private GameObject inventory;
    private InventoryHandler inventoryHandler;
    
    /// <summary>
    /// Set only by the first Awake, since later copies destroy themselves; other scripts reach the
    /// shared data through it.
    /// </summary>
    public static InventoryDatabase instance;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // Find sees only active objects, so an Inventory placed inactive is searched for
            // among all objects, as on a later scene load.
            inventory = GameObject.Find("Inventory");
            if (inventory == null)
            {
                inventory = FindInActiveObjectByName("Inventory");
            }
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    void OnLevelWasLoaded(int level)
    {
        inventory = GameObject.Find("Inventory");
        if (inventory == null)
        {
            inventory = FindInActiveObjectByName("Inventory");
        }
        // FindObjectOfType ignores inactive objects, so an inactive Inventory is switched on just
        // long enough to find its handler; either way it ends hidden.
        if (inventory.activeSelf)
        {
            inventoryHandler = FindObjectOfType<InventoryHandler>();
            inventory.SetActive(false);
        }
        else
        {
            inventory.SetActive(true);
            inventoryHandler = FindObjectOfType<InventoryHandler>();
            inventory.SetActive(false);
        }
    }

    GameObject FindInActiveObjectByName(string name)
    {
        Transform[] objs = Resources.FindObjectsOfTypeAll<Transform>();
        for (int i = 0; i < objs.Length; i++)
        {
            // FindObjectsOfTypeAll also returns assets and objects outside the scene; only objects
            // without hide flags count, and the first matching name wins.
            if (objs[i].hideFlags == HideFlags.None)
            {
                if (objs[i].name == name)
                {
                    return objs[i].gameObject;
                }
            }
        }
        return null;
    }

    void Start()
    {
        // Same lookup as in OnLevelWasLoaded, done here for the scene the object starts in.
        if (inventory.activeSelf)
        {
            inventoryHandler = FindObjectOfType<InventoryHandler>();
            inventory.SetActive(false);
        }
        else
        {
            inventory.SetActive(true);
            inventoryHandler = FindObjectOfType<InventoryHandler>();
            inventory.SetActive(false);
        }
    }

    void Update()
    {
        // While frozen is true, Jump never opens or closes the inventory.
        if(Input.GetButtonDown("Jump") && !frozen)
        {
            switchState();
        }
    }

    /// <summary>
    /// Opening freezes the player and refreshes the handler so it shows current values; closing
    /// unfreezes the player.
    /// </summary>
    public void switchState(){
        if(inventory.activeSelf){
            inventory.SetActive(false);
            PlayerController.instance.frozen = false;
        }else{
            inventory.SetActive(true);
            PlayerController.instance.frozen = true;
            inventoryHandler.Refresh();
        }
    }
    
    /// <summary>
    /// Restores every stored value to its field initializer; frozen is left as it is.
    /// </summary>
    public void DeleteAllData(){
        playerWeapon = "AK";
        playerMaxHealth = 10;
        playerHealth = 10;

        isBazookaCollected = false;
        isPistolCollected = false;
        isShieldCollected = false;

        healthPacks = 0;
        healthBoosts = 0;
        invinciblePotions = 0;
        speedBoosts = 0;
        attackBoosts = 0;
        attackSpeedups = 0;
	}
}
