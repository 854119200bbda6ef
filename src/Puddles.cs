/*
 * A Cable-tagged collider entering the puddle makes it electrical for ten seconds and swaps its
 * sprite. While it is electrical, the player takes 2 damage on each entry, not while standing in
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Puddles : MonoBehaviour
{
    bool isElectrical=false;
    public SpriteRenderer electricalpuddle;
    public Sprite ePuddle;
    public Sprite defaultPuddles;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag =="Player")
        {
            if (isElectrical)
            {
                PlayerController.instance.DamagePlayer(2);
            }
        }
        if (collision.gameObject.tag == "Cable")
        {
            isElectrical = true;
            electricalpuddle.sprite = ePuddle;
            // Each cable contact starts its own timer, so the earliest timer still running ends
            // the electrical state.
            StartCoroutine(FadeElectrical());
        }
    }
    
    IEnumerator FadeElectrical()
    {
        yield return new WaitForSeconds(10);
        isElectrical = false;
        electricalpuddle.sprite = defaultPuddles;
    }
}
