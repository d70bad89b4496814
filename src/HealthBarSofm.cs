/*
 * Health bar for the boss, drawn with the same scale-and-shift method as the other bars but with
 * two phases. The first time health hits zero, the bar refills to 100 and takes colorTarget; the
 * boss only dies if isSecond is already set. CreateEmeny clears isSecond and restores colorBasic
 * on each boss spawn. After the death fade, the player's health is restored through resetSOFM.
 */
using UnityEngine;
using System.Collections;

public class HealthBarSofm : MonoBehaviour {
    public int maxhealth;
    public int healthCurrent;
    public float ratio;
    float MaxScale;
    public float MaxPosition;
    public float scaleCurrent;
    public float xPositionCurrent;
    Vector3 scalePlayer;
    Vector3 positionPlayer;
    public float xPositionCurrentOld = 0;
    public SofmEnemy enemy;
    public ArrayEnemy arrayEnemy;
    /// <summary>
    /// False during the first phase and true once the first bar has been emptied.
    /// </summary>
    public bool isSecond;
    public SoundManage soundMg;
    public Color colorBasic;
    public Color colorTarget;
    public HealthBarPlayer healthBarPlayer;
	// Use this for initialization
	void Start () {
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
        currentPosition.x = currentPosition.x + xPositionCurrentOld;
        xPositionCurrent = currentPosition.x - (1 - ratio) * MaxPosition;
        xPositionCurrentOld = (1 - ratio) * MaxPosition;

        transform.localScale = new Vector3(scaleCurrent, 1, 1);
        transform.position = new Vector3(xPositionCurrent, currentPosition.y, currentPosition.z);
    }
    public void attacked(int dam)
    {
        soundMg.playSound(4);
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
            // With isSecond set, the death steps mirror the enemy bar: stop coroutines, mark the
            // boss dead, award experience, notify arrayEnemy and fade out.
            if (isSecond)
            {
                GetComponent<SpriteRenderer>().color = colorBasic;
                enemy.StopAllCoroutines();
                enemy.isDead = true;
                enemy.giveExperience();
                arrayEnemy.enemyDie();
                StartCoroutine("hideEnemy");
            }
            // These lines also run after the death block, leaving the flag set and the bar tinted
            // and refilled to 100 while the fade plays.
            isSecond = true;
            GetComponent<SpriteRenderer>().color = colorTarget;


            reset();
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
        while (count >= 0)
        {
            enemy.spriteR.color = new Vector4(1, 1, 1, count);
            count -= 0.025f;
            yield return new WaitForSeconds(0.01f);
        }
        enemy.spriteR.color = new Vector4(1, 1, 1, 1);
        // The player is set back to 100/100 once the boss fade ends, before the boss is
        // deactivated.
        healthBarPlayer.resetSOFM();
        enemy.GetComponent<Collider2D>().enabled = true;
        enemy.gameObject.SetActive(false);
    }
}
