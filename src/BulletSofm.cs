/*
 * A boss bullet that homes on the player while the player's isSofm flag is set. On trigger contact
 * it damages the player according to the round, stops on walls, can remove items, and then returns
 * itself to the pool by deactivating.
 */
using UnityEngine;

public class BulletSofm : MonoBehaviour
{
    public PlayerTank player;
    public SpriteRenderer playerSprite;
    public int dame;
    public float speed;
    // Update is called once per frame
    void Update()
    {
        if (player.isSofm)
        {
            // speed is a distance per frame and is not scaled by Time.deltaTime, so the homing
            // speed depends on the frame rate.
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, speed);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            int damage = 0;
            // Damage bands by round: below 8 deals dame-10, below 12 deals dame, below 25 deals
            // dame+20; from round 25 on damage stays 0. With dame 30: 20, 30, 50.
            if (player.arrayEnemy.indexRound < 8)
            {
                damage = dame - 10;
            }
            else
                if (player.arrayEnemy.indexRound < 12)
                {
                    damage = dame;
                }
                else
                    if (player.arrayEnemy.indexRound < 25)
                    {
                        damage = dame + 20;
                    }

            // HealthBarPlayer.attacked applies the defense percentage and only acts while
            // arrayEnemy.ISACTACKED is set.
            player.healthBar.attacked(damage);

            player.SofmActtacked();
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // The player's hit coroutine only starts while the player sprite is on screen.
            if (playerSprite.isVisible)
            {
                player.StartCoroutine("bulletAcceptActack");
            }
            gameObject.SetActive(false);
        }
        if (other.tag == "Wall")
        { GetComponent<Rigidbody2D>().velocity = Vector2.zero; gameObject.SetActive(false); }
        if (other.tag == "Item")
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // An item is removed only when its countCollision is 0, but the bullet is spent either
            // way.
            if (other.GetComponent<Item>().countCollision == 0)
            {
                other.gameObject.SetActive(false);
            }
            gameObject.SetActive(false);
        }
    }
}
