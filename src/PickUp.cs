using UnityEngine;

/// <summary>
/// Set itemToCollect in the Inspector to one of the exact strings below; any other value only logs,
/// and the pickup is still destroyed, as it is in a scene without inventory data.
/// </summary>
public class PickUp : MonoBehaviour
{
    [SerializeField]
    private string itemToCollect;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            if (FindObjectOfType<InventoryDatabase>() == null)
            {
                // Without inventory data in the scene there is nothing to collect into; the
                // pickup is still used up below.
            }
            else if (itemToCollect.Equals("Bazooka"))
            {
                FindObjectOfType<InventoryDatabase>().isBazookaCollected = true;
            } else if (itemToCollect.Equals("Pistol"))
            {
                FindObjectOfType<InventoryDatabase>().isPistolCollected = true;
            } else if (itemToCollect.Equals("Shield"))
            {
                FindObjectOfType<InventoryDatabase>().isShieldCollected = true;
            }
            else if (itemToCollect.Equals("Health"))
            {
                FindObjectOfType<InventoryDatabase>().healthPacks++;
            } else if (itemToCollect.Equals("Health+"))
            {
                FindObjectOfType<InventoryDatabase>().healthBoosts++;
            }else if (itemToCollect.Equals("Attack"))
            {
                FindObjectOfType<InventoryDatabase>().attackBoosts++;
            }else if (itemToCollect.Equals("Attackspeed"))
            {
                FindObjectOfType<InventoryDatabase>().attackSpeedups++;
            }else if (itemToCollect.Equals("Speed"))
            {
                FindObjectOfType<InventoryDatabase>().speedBoosts++;
            }else if (itemToCollect.Equals("InvinciblePotion"))
            {
                FindObjectOfType<InventoryDatabase>().invinciblePotions++;
            } else
            {
                Debug.Log(itemToCollect + " fits no accepted argument.");
            }
            // Runs for every player touch, including unrecognised item names.
            Destroy(gameObject);
        }
    }
}
