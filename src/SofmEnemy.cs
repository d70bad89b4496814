/*
 * setIDEnemy revives the boss and starts shooting, which each turn moves the first inactive bullet
 * to the boss, activates it and sets the player's isSofm flag; when all bullets are out, that turn
 * fires nothing. giveExperience passes the fixed experience to Level.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The boss: once it has its type it fires a homing BulletSofm every timeShoot seconds.
/// </summary>
public class SofmEnemy : MonoBehaviour
{
    public HealthBarSofm healthBar;
    public bool isDead;
    public int ID;
    public SpriteRenderer spriteR;
    public PlayerTank player;
    public Level level;
    public int experience;
    public BulletSofm[] bullets;
    public float timeShoot;
    public void setIDEnemy(int id)
    {
        ID = id;
        isDead = false;
        StartCoroutine("shooting");
    }
    public IEnumerator shooting()
    {
        while (true)
        {
            for (int i = 0; i < bullets.Length; i++)
            {
                // StartCoroutine runs this up to the first wait at once, so the first shot leaves
                // within setIDEnemy.
                if (!bullets[i].gameObject.activeSelf)
                {
                    bullets[i].transform.position = transform.position;
                    bullets[i].gameObject.SetActive(true);
                    player.isSofm = true;
                    break;
                }
            }
            yield return new WaitForSeconds(timeShoot);
        }
    }
    public void giveExperience()
    {
        level.addExperience(experience);
    }
}
