/*
 * Runs one shop stand. While the player stands in its trigger, pressing E spends the item cost
 * through LevelManager, grants the flagged items to the scene's InventoryDatabase, plays a buy
 * sound and hides one pack object. The packs array is the stock, so its length is how many
 * purchases are allowed. The cost text shows the item name outside the zone, the price inside it,
 * and "Sold out" once the stock is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public GameObject buyText;
    public GameObject[] packs;

    int packCount;
    public Text costText;
    bool inBuyZone;

    public bool isHealthRestore;
    public bool isHealthUpgrade;
    public bool isBazooka;
    public bool isPistol;
    public bool isShield;
    public bool isInvinciblePotions;
    public bool isSpeedBoosts;
    public bool isAttackBoosts;
    public bool isAttackSpeedups;

    public int itemCost;


    // Start is called before the first frame update
    void Start()
    {
        setTextType();
        // packCount counts down from here; with an empty packs array the stand is sold out from
        // the start and the prompt never appears.
        packCount = packs.Length;
    }

    // Update is called once per frame
    void Update()
    {
        if (inBuyZone)
        {
            if (packCount >= 0)
            {
                // GetKeyDown is true only on the frame the key goes down, so holding E buys once.
                if (Input.GetKeyDown(KeyCode.E))
                {
                    // Nothing is sold in a scene without inventory data, which could not keep it.
                    if (LevelManager.instance.currentCoins >= itemCost && FindObjectOfType<InventoryDatabase>() != null)
                    {

                        LevelManager.instance.SpendCoins(itemCost);

                        // The flags are not exclusive: every flag that is set adds its item, all
                        // for one itemCost.
                        if (isHealthRestore)
                        {
                            FindObjectOfType<InventoryDatabase>().healthPacks++;
                        }
                        if (isHealthUpgrade)
                        {
                            FindObjectOfType<InventoryDatabase>().healthBoosts++;
                        }
                        if (isBazooka)
                        {
                            FindObjectOfType<InventoryDatabase>().isBazookaCollected = true;
                        }
                        if (isPistol)
                        {
                            FindObjectOfType<InventoryDatabase>().isPistolCollected = true;
                        }
                        if (isShield)
                        {
                            FindObjectOfType<InventoryDatabase>().isShieldCollected = true;
                        }
                        if (isAttackBoosts)
                        {
                            FindObjectOfType<InventoryDatabase>().attackBoosts++;
                        }
                        if (isAttackSpeedups)
                        {
                            FindObjectOfType<InventoryDatabase>().attackSpeedups++;
                        }
                        if (isSpeedBoosts)
                        {
                            FindObjectOfType<InventoryDatabase>().speedBoosts++;
                        }
                        if (isInvinciblePotions)
                        {
                            FindObjectOfType<InventoryDatabase>().invinciblePotions++;
                        }
                        SoundManager sound = FindObjectOfType<SoundManager>();
                        if (sound != null)
                        {
                            sound.Play("Buy");
                        }

                        // Packs are hidden from the end of the array: with three packs, the first
                        // buy hides packs[2], then packs[1], then packs[0].
                        if (packCount > 0)
                        {
                            packCount--;
                            packs[packCount].SetActive(false);
                        }

                        if (packCount == 0)
                        {
                            costText.text = "Sold out";
                            buyText.SetActive(false);
                            // Leaving the buy zone here blocks further purchases even while the
                            // player stays in the trigger.
                            inBuyZone = false;
                        }
                    }
                }
            }
        }
    }

    // Writes instruction "Press 'E' to buy" when players enter the shoparea.
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
            // A sold-out stand shows no prompt and does not enter the buy zone.
            if (packCount>0)
            {
                buyText.SetActive(true);
                // The item name is replaced by the price while the player is in range.
                costText.text = itemCost + " Gold";
                inBuyZone = true;
            }
        }
    }

    //Hides the instructions when exiting the trigger
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
            buyText.SetActive(false);
            // The name is restored only while stock remains, which keeps "Sold out" on display
            // after the last purchase.
            if (packCount >0)
            {
                setTextType();
            }
            inBuyZone = false;
        }
    }

    //Sets the type name for the textbox above the balance(textbox)
    private void setTextType()
    {
        // Every flag is checked, so if several are set the last matching one wins; isBazooka and
        // isShield together show "Shield".
        if (isHealthRestore)
        {
            costText.text = "Health Restore";
        }
        if (isHealthUpgrade)
        {
            costText.text = "Health Upgrade";
        }
        if (isBazooka)
        {
            costText.text = "Bazooka";
        }
        if (isPistol)
        {
            costText.text = "Pistol";
        }
        if (isShield)
        {
            costText.text = "Shield";
        }
        if (isAttackBoosts)
        {
            costText.text = "Attackboost Potion";
        }
        if (isAttackSpeedups)
        {
            costText.text = "Firerate Potion";
        }
        if (isSpeedBoosts)
        {
            costText.text = "Speedboost Potion";
        }
        if (isInvinciblePotions)
        {
            costText.text = "Invincibility Potion";
        }
    }
}
