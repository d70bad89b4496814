/*
 * A spawner coroutine that sets an enemy ID range and count for the current arrayEnemy.indexRound
 * and upgrades the player's tank at set rounds. It then activates pooled enemies from
 * arrayEnemy.enemyList at this spawner's position, one by one with random delays. Each spawner's
 * ID selects its own slice of the pool: 0 uses slots 0-5, 1 uses slots 6-11 and 2 uses slots
 * 12-18. Slots past the spawned count are deactivated. Rounds 5, 10 and 22 spawn no regular
 * enemies; in those rounds only the spawner with ID 1 brings in the boss. Random.Range with ints
 * excludes its upper bound, so maxID and maxEnemy are one past the largest value used.
 */
using UnityEngine;
using System.Collections;

public class CreateEmeny : MonoBehaviour
{
    /// <summary>
    /// Selects which slice of enemyList this spawner fills and whether it spawns the boss. The
    /// switch handles the values 0, 1 and 2.
    /// </summary>
    public int ID;
    public ArrayEnemy arrayEnemy;
    public PlayerTank player;
    /// <summary>
    /// Upper bound in seconds of the random delay between spawns. With floats, Random.Range
    /// includes both ends, so each wait lasts from 1 to timeCreate seconds.
    /// </summary>
    public float timeCreate;
    public int numberEnemyCurrent;
    public int minID;
    public int maxID;
    public int maxEnemy;
    public int minEnemy;
    public Level levelPlayer;
    public SofmEnemy sofm;
    void Start()
    {

    }
    public void getEnemy(int level)
    {
        
    }
    public IEnumerator createEnemyP()
    {
       
        // Yields once before the round setup runs.
        yield return new WaitForSeconds(0);
        
        // Round 0 gives minID 0, maxID 1 and counts from 1 up to but not including 2, so exactly
        // one enemy of ID 0 appears.
        if (arrayEnemy.indexRound == 0)
        {
            levelPlayer.MAXID = 0;
            minID = 0;
            maxID = 1;
            minEnemy = 1;
            maxEnemy = 2;
        }
        else
            if (arrayEnemy.indexRound < 5)
            {
                // Round 1 also switches the player to tank ID 1. Rounds 1 to 4 draw IDs 0 or 1 and
                // spawn 2 or 3 enemies.
                if (arrayEnemy.indexRound == 1)
                {
                    player.IDcurrent = 1;
                    player.setSprite();
                }
                levelPlayer.MAXID = 1;
                minID = 0;
                maxID = 2;
                minEnemy = 2;
                maxEnemy = 4;
            }
            else
                if (arrayEnemy.indexRound == 5)
                {
                    // Boss round: the enemy count is set to 1 and the player moves to tank ID 2,
                    // while the ranges keep their previous values.
                    arrayEnemy.numberCurrent = 1;
                    player.IDcurrent = 2;
                    player.setSprite();
                      
                }
                else
                    if (arrayEnemy.indexRound < 10)
                    {
                        // minEnemy is not set here, so it keeps its value from the last branch
                        // that set it. That value is 2 after rounds 1 to 4, which gives counts of
                        // 2 or 3.
                        levelPlayer.MAXID = 2;
                        minID = 0;
                        maxID = 3;
                        maxEnemy = 4;
                    }
                    else
                        if (arrayEnemy.indexRound == 10)
                        {
                            arrayEnemy.numberCurrent = 1;
                            player.IDcurrent = 3;
                            player.setSprite();
                            
                        }
                        else
                            if (arrayEnemy.indexRound < 15)
                            {
                                levelPlayer.MAXID = 3;
                                minID = 0;
                                maxID = 4;
                                maxEnemy = 4;
                            }
                            else
                                if (arrayEnemy.indexRound < 22)
                                {
                                    // Round 15 also moves the player to tank ID 4. Rounds 15 to 21
                                    // draw IDs 1 to 4.
                                    if (arrayEnemy.indexRound == 15)
                                    {
                                        player.IDcurrent = 4;
                                        player.setSprite();
                                    }
                                    levelPlayer.MAXID = 4;
                                    minID = 1;
                                    maxID = 5;
                                    maxEnemy = 4;
                                }
                                else
                                    if (arrayEnemy.indexRound == 22)
                                    {
                                        arrayEnemy.numberCurrent = 1;
                                        player.IDcurrent = 5;
                                        player.setSprite();
                                       
                                    }
                                    else
                                        if (arrayEnemy.indexRound < 27)
                                        {
                                            // From round 23 on, MAXID stays 5 while minID climbs.
                                            // Rounds 23-26 draw IDs 1-5, rounds 27-31 draw IDs
                                            // 2-5, rounds 32-35 draw IDs 3-5, and round 36 onward
                                            // draws IDs 4-5. Over the same span, the exclusive
                                            // maxEnemy bound rises from 5 to 7.
                                            levelPlayer.MAXID = 5;
                                            minID = 1;
                                            maxID = 6;
                                            maxEnemy = 5;
                                        }
                                        else
                                            if (arrayEnemy.indexRound < 32)
                                            {
                                                levelPlayer.MAXID = 5;
                                                minID = 2;
                                                maxID = 6;
                                                maxEnemy = 6;
                                            }
                                            else
                                                if (arrayEnemy.indexRound < 36)
                                                {
                                                    levelPlayer.MAXID = 5;
                                                    minID = 3;
                                                    maxID = 6;
                                                    maxEnemy = 7;
                                                }
                                                else
                                                {
                                                    levelPlayer.MAXID = 5;
                                                    minID = 4;
                                                    maxID = 6;
                                                    maxEnemy = 7;
                                                }
        // Regular spawning skips the three boss rounds.
        if (arrayEnemy.indexRound != 10 && arrayEnemy.indexRound != 5 && arrayEnemy.indexRound != 22)
        {
            switch (ID)
            {
                case 0:
                    {
                        int numberEnemy = Random.Range(minEnemy, maxEnemy);
                        numberEnemyCurrent = numberEnemy;
                        // The count is reported to arrayEnemy before any enemy appears.
                        arrayEnemy.addnumber(numberEnemyCurrent);
                        for (int i = 0; i < numberEnemy; i++)
                        {

                            // Example: with numberEnemy 3, this loop activates slots 0, 1 and 2,
                            // and the loop below deactivates slots 3 to 5.
                            arrayEnemy.enemyList[i].gameObject.SetActive(true);
                            arrayEnemy.enemyList[i].setIDEnemy(Random.Range(minID, maxID));
                            arrayEnemy.enemyList[i].transform.position = transform.position;
                            arrayEnemy.enemyList[i].GetComponent<Collider2D>().enabled = true;
                            // Each spawn waits before the next one starts, so a round's enemies
                            // enter one at a time from the same point.
                            yield return new WaitForSeconds(Random.Range(1, timeCreate));

                        }
                        // Hides the slots this spawner did not use, so objects that are still
                        // active from before are removed from play.
                        for (int j = numberEnemy; j < 6; j++)
                        {
                            arrayEnemy.enemyList[j].gameObject.SetActive(false);
                        }
                        break;
                    }
                case 1:
                    {
                        int numberEnemy = Random.Range(minEnemy, maxEnemy);
                        numberEnemyCurrent = numberEnemy;
                        arrayEnemy.addnumber(numberEnemyCurrent);
                        for (int i = 0; i < numberEnemy; i++)
                        {

                            // Same steps as case 0, offset by 6 into the pool; here the position
                            // and collider are set before the ID.
                            arrayEnemy.enemyList[i + 6].gameObject.SetActive(true);
                            arrayEnemy.enemyList[i + 6].transform.position = transform.position;
                            arrayEnemy.enemyList[i + 6].GetComponent<Collider2D>().enabled = true;
                            arrayEnemy.enemyList[i + 6].setIDEnemy(Random.Range(minID, maxID));
                            yield return new WaitForSeconds(Random.Range(1, timeCreate));
                        }
                        for (int i = numberEnemy + 6; i < 12; i++)
                        {
                            arrayEnemy.enemyList[i].gameObject.SetActive(false);
                        }
                        break;
                    }
                case 2:
                    {
                        int numberEnemy = Random.Range(minEnemy, maxEnemy);
                        numberEnemyCurrent = numberEnemy;
                        arrayEnemy.addnumber(numberEnemyCurrent);
                        for (int i = 0; i < numberEnemy; i++)
                        {

                            arrayEnemy.enemyList[i + 12].gameObject.SetActive(true);
                            arrayEnemy.enemyList[i + 12].transform.position = transform.position;
                            arrayEnemy.enemyList[i + 12].GetComponent<Collider2D>().enabled = true;
                            arrayEnemy.enemyList[i + 12].setIDEnemy(Random.Range(minID, maxID));
                            yield return new WaitForSeconds(Random.Range(1, timeCreate));
                        }
                        // This slice spans seven slots, from 12 to 18.
                        for (int i = numberEnemy + 12; i < 19; i++)
                        {
                            arrayEnemy.enemyList[i].gameObject.SetActive(false);
                        }
                        break;
                    }
            }
        }
        else
            if(ID == 1)
            {
                // Boss spawn: clearing isSecond and restoring colorBasic returns the boss health
                // bar to its first phase at 100/100. Clearing player.isSofm stops boss bullets
                // from homing until the flag is set again.
                sofm.healthBar.isSecond = false;
                player.isSofm = false;
                sofm.healthBar.reset();
                sofm.healthBar.GetComponent<SpriteRenderer>().color = sofm.healthBar.colorBasic;
                sofm.gameObject.SetActive(true);
                sofm.GetComponent<Collider2D>().enabled = true;
                // The coroutine is started by its name, so the method name sofmShooting must not
                // change. It calls sofm.setIDEnemy(0) two seconds after the boss appears.
                StartCoroutine("sofmShooting");

                sofm.transform.position = transform.position;
            }

    }
    public IEnumerator sofmShooting()
    {
        yield return new WaitForSeconds(2);
        sofm.setIDEnemy(0);
    }
  
}
