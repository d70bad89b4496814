using UnityEngine;

public class ArrayEnemy : MonoBehaviour
{
    public int indexRound;
    public int numberCurrent;
    public Enemy[] enemyList;
    public bool ISACTACKED;
    public CreateEmeny[] createEnemy;
    void Start()
    {
        startCreate();
    }
    public void addnumber(int number)
    {
        numberCurrent = numberCurrent + number;
    }
    /// <summary>
    /// Counts one enemy of the round down; the last one starts the next round.
    /// </summary>
    public void enemyDie()
    {
        numberCurrent--;
        if (numberCurrent == 0)
        {
            indexRound++;
            startCreate();
        }
    }
    public void startCreate()
    {
        // A wave still in its delay loop would hide the new round's enemies when it ends.
        stopCreateEnemy();
        numberCurrent = 0;
        ISACTACKED = true;
        for (int i = 0; i < createEnemy.Length; i++)
        {
            createEnemy[i].StartCoroutine("createEnemyP");
        }
    }
    public void stopCreateEnemy()
    {
        for (int i = 0; i < createEnemy.Length; i++)
        {
            createEnemy[i].StopAllCoroutines();
        }
        ISACTACKED = false;
    }
    public void reset()
    {
        indexRound = 0;
        numberCurrent = 0;
    }
    public void hideEnemy()
    {
        for (int i = 0; i < enemyList.Length; i++)
        {
            enemyList[i].gameObject.SetActive(false);
        }
    }
}
