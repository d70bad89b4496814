/*
 * Tracks the player's health, draws it as a shrinking bar, and applies incoming damage with an
 * optional defense percentage. When health drops to zero or below, it runs the game-over sequence
 * across the boss, the enemy spawner, the leaderboard, the level, the background, the menus and
 * the ads. NEWGAME resets all of those systems in order to start a fresh run, and it is reached
 * from ButtonManage.HideMenuNotTime. Damage only lands while arrayEnemy.ISACTACKED is set.
 */
using UnityEngine;
using UnityEngine.UI;
public class HealthBarPlayer : MonoBehaviour
{
    public int maxhealth;
    public int healthCurrent;
    public float ratio;
    public float MaxScale;
    public float MaxPosition;
    public float scaleCurrent;
    public float xPositionCurrent;
    /// <summary>
    /// Amount added to maxhealth on each LevelUp.
    /// </summary>
    public int levelUp;
    public Vector3 scalePlayer;
    public Vector3 positionPlayer;
    public float xPositionCurrentOld = 0;
    public PlayerTank player;

    public Level level;
    public ArrayEnemy arrayEnemy;
    public ButtonManage btMg;
    public ItemManage itemMg;
    public SoundManage soundMg;
    /// <summary>
    /// Percentage of damage blocked. It is read from the "Defense" preference at start and on
    /// reset, and ButtonManage.rate raises it by 5.
    /// </summary>
    public int ratioDefender;
    public BackgroundManage bgMg;
    public GoogleMobileAdsDemoScript ads;
    public SofmEnemy sofm;
    public CreateGooglePlay leaderBoard;
    // Use this for initialization
    void Start()
    {
        healthCurrent = maxhealth;
        positionPlayer = transform.position;
        scalePlayer = transform.localScale;
        MaxScale = scalePlayer.x;
        xPositionCurrentOld = 0;
        ratioDefender = PlayerPrefs.GetInt("Defense");
    }
    public void updateCountHealth()
    {
        ratio = (float)healthCurrent / maxhealth;
        scaleCurrent = ratio * MaxScale;
        Vector3 currentPosition = transform.position;
        // Adds back the previous offset to recover the base x, as the enemy bar does. The y and z
        // scale keep their starting values.
        currentPosition.x = currentPosition.x + xPositionCurrentOld;
        xPositionCurrent = currentPosition.x - (1 - ratio) * MaxPosition;
        xPositionCurrentOld = (1 - ratio) * MaxPosition;

        transform.localScale = new Vector3(scaleCurrent, scalePlayer.y, scalePlayer.z);
        transform.position = new Vector3(xPositionCurrent, currentPosition.y, currentPosition.z);
    }
    public void updateOnly()
    {
        ratio = (float)healthCurrent / maxhealth;
        scaleCurrent = ratio * MaxScale;
        Vector3 currentPosition = transform.position;
        currentPosition.x = currentPosition.x + xPositionCurrentOld;
        xPositionCurrent = currentPosition.x - (1 - ratio) * MaxPosition;
        xPositionCurrentOld = (1 - ratio) * MaxPosition;

        transform.localScale = new Vector3(scaleCurrent, scalePlayer.y, scalePlayer.z);
        transform.position = new Vector3(xPositionCurrent, currentPosition.y, currentPosition.z);
        // Zeroing the stored offset makes the next update treat this shifted position as the base
        // instead of undoing the shift.
        xPositionCurrentOld = 0;
    }

    public void attacked(int dam)
    {
        if (arrayEnemy.ISACTACKED)
        {
            soundMg.playSound(5);
            if (ratioDefender > 0)
            {
                // Example: dam 30 with ratioDefender 5 gives 30 × 0.95 = 28.5, which truncates to
                // 28.
                float defense = (float)ratioDefender / 100;
                float damNew = dam * (1 - defense);
                healthCurrent = healthCurrent - (int)damNew;
            }
            else
            {
                healthCurrent = healthCurrent - dam;
            }

            // Health is not clamped, so it can go below zero. The bar is only redrawn while health
            // stays positive.
            if (healthCurrent > 0)
                updateCountHealth();
            else
            {
                // Game over: the boss is hidden and spawning stops before the score is submitted
                // and checked. Then the door closes and the game-over menu appears.
                sofm.gameObject.SetActive(false);
                arrayEnemy.stopCreateEnemy();
                leaderBoard.setScore(level.score);
                level.checkScore();
                bgMg.closeDoor();
                btMg.showMenuNotTime();
                player.StopAllCoroutines();

                level.IDPlayerCurrent = 0;
                // Player coroutines are stopped and the player is deactivated. MAXID and
                // IDPlayerCurrent go back to 0 for the next run.
                player.gameObject.SetActive(false);

                level.MAXID = 0;
                ads.ShowInterstitial();
            }
            level.updateText();
        }
    }
    public void acttackedNoDefense(int dame)
    {
        if (arrayEnemy.ISACTACKED)
        {
            // Damage here ignores defense, plays no sound, and is capped at 10 per call; for
            // example, 25 becomes 10.
            if (dame >= 10)
            {
                dame = 10;
            }
            healthCurrent = healthCurrent - dame;
            if (healthCurrent > 0)
                updateCountHealth();
            else
            {
                
                sofm.gameObject.SetActive(false);
                arrayEnemy.stopCreateEnemy();
                leaderBoard.setScore(level.score);
                level.checkScore();
                level.IDPlayerCurrent = 0;
                bgMg.closeDoor();
                btMg.showMenuNotTime();
                player.StopAllCoroutines();
                player.gameObject.SetActive(false);
                
                level.MAXID = 0;
                ads.ShowInterstitial();
            }
           level.updateText();
        }

    }
    public void addHealth(int health)
    {
        // Healing caps at maxhealth.
        if (healthCurrent + health < maxhealth)
        {
            healthCurrent = healthCurrent + health;
        }
        else
        {
            healthCurrent = maxhealth;
        }
        updateCountHealth();
    }
    public void LevelUp()
    {
        maxhealth = maxhealth + levelUp;
        // Leveling up refills health to the new maximum.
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
        // Re-reading the preference replaces any bonus added during the session with the stored
        // value.
        ratioDefender = PlayerPrefs.GetInt("Defense");
        updateCountHealth();
    }
    public void resetSOFM()
    {
        // Unlike reset, this keeps the current ratioDefender. HealthBarSofm.hideEnemy calls it
        // after the boss fades.
        healthCurrent = 100;
        maxhealth = 100;
        updateCountHealth();
    }
    public void NEWGAME()
    {
        // Health and defense are restored first. Next comes the player, placed 500 units below the
        // current blurred background, and then the items, the door and the level. The enemy pool
        // comes last and is reset, hidden and restarted in that order.
        reset();
        player.reSetPlayer();
        Vector3 bgPosition = bgMg.blurBackground[bgMg.indexBlurBg].transform.position;


        player.transform.position = new Vector3(bgPosition.x, bgPosition.y - 500, bgPosition.z);

        itemMg.reset();
        bgMg.HideNextDoor();
        level.resetLevel();
        // This is set after resetLevel, so the value of 100 holds for the new run.
        level.maxExperienceLevel = 100;
        arrayEnemy.reset();
        arrayEnemy.hideEnemy();
        arrayEnemy.startCreate();
        level.updateText();
    }
}
