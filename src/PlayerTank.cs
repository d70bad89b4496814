/*
 * Holds the player's sprite, chosen by IDcurrent, the isSofm flag that the boss sets when it
 * fires, and the speed bonus read from PlayerPrefs at Start. reSetPlayer returns to sprite 0;
 * bulletAcceptActack, run as a coroutine, flashes the sprite red for 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class PlayerTank : MonoBehaviour
{
    public bool isSofm;
    public ArrayEnemy arrayEnemy;
    public HealthBarPlayer healthBar;
    public int IDcurrent;
    public int ratioSpeedCreate;
    public SpriteRenderer spriteR;
    public Sprite[] sprites;
    void Start()
    {
        ratioSpeedCreate = PlayerPrefs.GetInt("Speed");
    }
    public void setSprite()
    {
        spriteR.sprite = sprites[IDcurrent];
    }
    public void reSetPlayer()
    {
        IDcurrent = 0;
        setSprite();
        isSofm = false;
    }
    /// <summary>
    /// A boss bullet hit: the bullets stop homing until the boss shoots again.
    /// </summary>
    public void SofmActtacked()
    {
        isSofm = false;
    }
    public IEnumerator bulletAcceptActack()
    {
        spriteR.color = new Vector4(1, 0, 0, 1);
        yield return new WaitForSeconds(0.1f);
        spriteR.color = new Vector4(1, 1, 1, 1);
    }
}
