/*
 * Holds an enemy's health and draws it as a bar whose x scale follows the health ratio, shifting
 * the bar left so that it shrinks toward one side. When health reaches zero it marks the enemy
 * dead, awards experience, notifies arrayEnemy, and fades the enemy out before deactivating it.
 */
using UnityEngine;
using System.Collections;

public class HealthBarEnemy : MonoBehaviour
{
    public int maxhealth;
    public int healthCurrent;
    public float ratio;
    public float MaxScale;
    public float MaxPosition;
    public float scaleCurrent;
    public float xPositionCurrent;
    public Vector3 scalePlayer;
    public Vector3 positionPlayer;
    public float xPositionCurrentOld = 0;
    public Enemy enemy;
    public ArrayEnemy arrayEnemy;
    public SoundManage soundMg;
    // Use this for initialization
    void Start()
    {
        healthCurrent = maxhealth;
        positionPlayer = transform.position;
        scalePlayer = transform.localScale;
        MaxScale = scalePlayer.x;
        xPositionCurrentOld = 0;
    }

    public void updateCountHealth()
    {
        ratio = (float)healthCurrent / maxhealth;
        scaleCurrent = ratio * MaxScale;
        Vector3 currentPosition = transform.position;
        // xPositionCurrentOld holds the last offset, so adding it back restores the base x before
        // the new offset is subtracted. Example: with MaxPosition 2, dropping from 100 to 50
        // health gives ratio 0.5 and an offset of 1. A later refill to 100 adds the 1 back and
        // subtracts 0.
        currentPosition.x = currentPosition.x + xPositionCurrentOld;
        xPositionCurrent = currentPosition.x - (1 - ratio) * MaxPosition;
        xPositionCurrentOld = (1 - ratio) * MaxPosition;

        transform.localScale = new Vector3(scaleCurrent, 1, 1);
        transform.position = new Vector3(xPositionCurrent, currentPosition.y, currentPosition.z);
    }
    public void attacked(int dam)
    {
        soundMg.playSound(4);
        // Damage is clamped so that health stops at exactly 0, which the zero check below relies
        // on.
        if (dam < healthCurrent)
        {
            healthCurrent = healthCurrent - dam;
        }
        else
        {
            healthCurrent = 0;
        }
        updateCountHealth();
        if (healthCurrent == 0)
        {
            enemy.StopAllCoroutines();
            enemy.isDead = true;
            enemy.giveExperience();
            arrayEnemy.enemyDie();
            // The coroutine is started by its name, so hideEnemy must keep that name.
            StartCoroutine("hideEnemy");
        }

    }
    public void setHealth(int health)
    {
        maxhealth = health;
        healthCurrent = maxhealth;
        updateCountHealth();
    }
    public void increasedBlood(int health)
    {
        // Nothing caps health at maxhealth here, so the ratio and the bar scale can exceed 1.
        healthCurrent = healthCurrent + health;
        updateCountHealth();
    }
    public void reset()
    {
        healthCurrent = 100;
        maxhealth = 100;
        updateCountHealth();
    }
    public IEnumerator hideEnemy()
    {
        float count = 1;
        enemy.GetComponent<Collider2D>().enabled = false;
        // Alpha falls by 0.025 every 0.01 seconds, taking about 40 steps to go from 1 to 0.
        while (count >= 0)
        {
            enemy.spriteR.color = new Vector4(1, 1, 1, count);
            count -= 0.025f;
            yield return new WaitForSeconds(0.01f);
        }
        // Alpha and the collider are restored before deactivation, so the pooled enemy is ready
        // when it is reactivated.
        enemy.spriteR.color = new Vector4(1, 1, 1, 1);
        enemy.GetComponent<Collider2D>().enabled = true;
        enemy.gameObject.SetActive(false);
    }
}
