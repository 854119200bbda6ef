using System.Collections;
using UnityEngine;

/// Script for moving the player with the axes and showing the weapon in hand
public class MovingPlayer : MonoBehaviour
{
    [SerializeField] private float moveSpeed;
    [SerializeField] private Rigidbody2D theRB;
    // The weapon objects in the player's hand, named like the weapons
    [SerializeField] private GameObject[] weapons;

    [HideInInspector]
    public bool moveSpeedActive;

    private bool isFrozen;
    private WeaponAim weaponAim;

    void Start()
    {
        weaponAim = FindObjectOfType<WeaponAim>();
    }

    void Update()
    {
        Vector2 input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        if (isFrozen)
        {
            input = Vector2.zero;
        }
        theRB.velocity = input * moveSpeed;

        // The side faced follows the last direction walked; standing still keeps it.
        if (input.x < 0)
        {
            weaponAim.UpdateSide("left");
        } else if (input.x > 0)
        {
            weaponAim.UpdateSide("right");
        } else if (input.y > 0)
        {
            weaponAim.UpdateSide("up");
        } else if (input.y < 0)
        {
            weaponAim.UpdateSide("down");
        }
    }

    public void MoveSpeedBuff(float duration, float speed)
    {
        moveSpeedActive = true;
        StartCoroutine(MoveSpeedBuffDuration(duration, speed));
    }

    IEnumerator MoveSpeedBuffDuration(float duration, float speed)
    {
        float oldSpeed = moveSpeed;
        moveSpeed = speed;
        yield return new WaitForSeconds(duration);
        moveSpeed = oldSpeed;
        moveSpeedActive = false;
    }

    public void SetWeapon(string weaponName)
    {
        foreach (GameObject weapon in weapons)
        {
            weapon.SetActive(weapon.name.Equals(weaponName));
        }
    }

    /// fnc for freezing the movement if the inventory is opened
    public void switchFreezeState(){
        if (isFrozen){
            isFrozen = false;
        }
        else{
            isFrozen = true;
        }
    }
}
