using UnityEngine;

public class EnemyController : MonoBehaviour
{
    [SerializeField] private int health;
    [SerializeField] private int damage;
    [SerializeField] private float speed;
    [SerializeField] private Rigidbody2D theRB;

    void Update()
    {
        Vector3 direction = PlayerController.instance.transform.position - transform.position;
        direction.Normalize();
        theRB.velocity = direction * speed;
    }

    public void DamageEnemy(int damageToTake)
    {
        health -= damageToTake;
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
            // Only an active shield is found, so a raised shield takes the hit.
            if (GameObject.Find("EnergyShield") != null)
            {
                PlayerController.instance.DamageShield(damage);
            }
            else
            {
                PlayerController.instance.DamagePlayer(damage);
            }
        }
    }
}
