/*
 * Aims and fires the player's weapon while the left mouse button is held. Update turns the bone of
 * the current facing side toward the mouse and, when the shot counter has run out, spawns the
 * bullet prefab for the current weapon at that side's fire point. UpdateSide sets the facing side,
 * SetFirerate sets the delay between shots, and switchFreezeState toggles whether input is
 * ignored.
 */
using UnityEngine;

/// Script for controlling the weapons and their behaviour
public class WeaponAim : MonoBehaviour
{
    // Serialized fields
    [SerializeField] private GameObject boneFront, boneLeft, boneRight, boneBack;
    [SerializeField] private Transform firePointFront, firePointLeft, firePointRight, firePointBack;
    [SerializeField] private GameObject[] bulletsToFire;
    
    private float timeBetweenShots;

    private string side;
    private float shotCounter;

    private bool isFrozen;
    
    private void Start(){
        side = "down"; //automatically looking towards "down" direction at start

        // The counter starts at the full delay read from PlayerController, so no shot can fire
        // until that delay has passed.
        shotCounter = timeBetweenShots = FindObjectOfType<PlayerController>().firerate;
        
        isFrozen = false;
    }

    /// Calculating rotation, creating instances of bullets with given firerate and direction
    private void Update()
    {
        if (Input.GetMouseButton(0) && !isFrozen){
            Vector3 difference = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
            difference.Normalize();
            // difference points from the mouse to the player, so adding 180 degrees turns the
            // angle toward the mouse. For example, a mouse straight to the right gives (-1, 0),
            // atan2 gives 180, and adding 180 gives 360, which faces right.
            float rotZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg + 180f;
            switch (side)
            {
                case "down":
                    boneFront.transform.rotation = Quaternion.Euler(0f, 0f, rotZ);
                    break;
                case "left":
                    boneLeft.transform.rotation = Quaternion.Euler(0f, 0f, rotZ);
                    break;
                case "right":
                    boneRight.transform.rotation = Quaternion.Euler(0f, 0f, rotZ);
                    break;
                case "up":
                    boneBack.transform.rotation = Quaternion.Euler(0f, 0f, rotZ);
                    break;
            }

            if (shotCounter <= 0){
                // bulletsToFire needs at least three entries: index 0 for any other weapon, 1 for
                // Bazooka and 2 for Pistol.
                GameObject bullet = bulletsToFire[0];
                if (PlayerController.instance.getPlayerWeapon().Equals("Bazooka")){
                    bullet = bulletsToFire[1];
                } 
                if(PlayerController.instance.getPlayerWeapon().Equals("Pistol")){
                    bullet = bulletsToFire[2];
                }

                switch(side)
                {
                    case "down":
                        Instantiate(bullet, firePointFront.position, firePointFront.rotation);
                        break;
                    case "left":
                        Instantiate(bullet, firePointLeft.position, firePointLeft.rotation);
                        break;
                    case "right":
                        Instantiate(bullet, firePointRight.position, firePointRight.rotation);
                        break;
                    case "up":
                        Instantiate(bullet, firePointBack.position, firePointBack.rotation);
                        break;
                }
                shotCounter = timeBetweenShots;
            }
        }
        // The counter keeps falling while the button is up, so after a pause the next press fires
        // at once.
        shotCounter -= Time.deltaTime;
    }
    
    /// fnc for freezing the weaponbehaviour if the inventory is opened
    public void switchFreezeState(){
        if (isFrozen){
            isFrozen = false;
        }
        else{
            isFrozen = true;
        }
    }
    
    /// fncs for controlling firerate and sides the player is looking at
    public void SetFirerate(float time){
        // A new delay only takes effect once the current counter has run out and is reset.
        this.timeBetweenShots = time;
    }

    public float GetFirerate(){
        return timeBetweenShots;
    }

    /// <summary>
    /// Only down, left, right and up match the switches in Update. Any other value turns no bone
    /// and fires no bullet, but the counter is still reset.
    /// </summary>
    public void UpdateSide(string side){
        this.side = side;
    }
}
