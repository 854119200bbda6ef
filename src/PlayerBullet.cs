/*
 * Moves a fired projectile along its facing every frame, copies the player's weapon damage when it
 * spawns and deals it to the enemy or boss it first touches; Pistol-tagged shots change their
 * damage as they age.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    public float speed;
    public Rigidbody2D theRB;
    public int damageToGive;

    public float timeLiving;
    public int oldDamage;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager sound = FindObjectOfType<SoundManager>();
        if (sound != null)
        {
            if (gameObject.tag.Equals("Rocket"))
            {
                sound.Play("Rocket");
            }
            else
            {
                sound.Play("Shot");
            }
        }
        timeLiving = 0;
        // The damage is read once here, so buffs that start or end after the shot leaves do not
        // change it.
        damageToGive = PlayerController.instance.weaponDamage;
        oldDamage = damageToGive;
    }

    // Update is called once per frame
    void Update()
    {
        theRB.velocity = transform.right * speed;

        timeLiving += Time.deltaTime;
        if (gameObject.tag.Equals("Pistol"))
        {
            if (damageToGive > 1)
            {
                // The damage starts 20 above the spawn damage and drops 20 per second: with
                // oldDamage 35 it is 55 at first and 25 after 1.5 s. It is no longer recalculated
                // once it is 1 or less.
                damageToGive = oldDamage - (int)(timeLiving * 20.0f) + 20;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Any trigger contact destroys the shot; Destroy takes effect at the end of the frame, so
        // the damage below is still dealt.
        Destroy(gameObject);
        if (other.tag == "Enemy")
        {
            if (other.GetComponent<EnemyController>() != null)
            {
                other.GetComponent<EnemyController>().DamageEnemy(damageToGive);
            } else
            {
                other.GetComponent<BossController>().DamageEnemy(damageToGive);
            }
        }
    }

    //This method destroys this object if the object isnt in the scene.
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
