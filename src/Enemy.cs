using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int ID;
    public bool isDead;
    public SpriteRenderer spriteR;
    public HealthBarEnemy healthBar;
    public Level level;
    // Per enemy type, indexed by ID.
    public Sprite[] sprites;
    public int[] health;
    public int[] experience;
    public void setIDEnemy(int id)
    {
        ID = id;
        isDead = false;
        // A pooled enemy may still be fading out from its last death; that fade would hide it.
        healthBar.StopAllCoroutines();
        spriteR.sprite = sprites[ID];
        spriteR.color = new Vector4(1, 1, 1, 1);
        healthBar.setHealth(health[ID]);
    }
    public void giveExperience()
    {
        level.addExperience(experience[ID]);
    }
}
