/*
 * Keeps the player's level, score and experience toward the next level, and writes them into the
 * HUD text with the health bar's health and defence and the player's speed bonus. Enemy and boss
 * kills feed addExperience; checkScore keeps the best score under the HighScore key in PlayerPrefs
 * and shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    public int MAXID;
    public int IDPlayerCurrent;
    public int score;
    public int level;
    public int experience;
    public int maxExperienceLevel;
    public PlayerTank player;
    public HealthBarPlayer healthBar;
    public Text textLevel;
    public Text textHighScore;
    void Start()
    {
        checkScore();
        updateText();
    }
    /// <summary>
    /// Experience from a kill adds to the score; reaching maxExperienceLevel raises the level.
    /// </summary>
    public void addExperience(int exp)
    {
        score = score + exp;
        experience = experience + exp;
        if (experience >= maxExperienceLevel)
        {
            // At most one level per call: with 100 needed and 30 held, 80 more gives 110, leaving
            // 10 toward a new threshold of 200.
            experience = experience - maxExperienceLevel;
            level++;
            maxExperienceLevel = maxExperienceLevel + 100;
            healthBar.LevelUp();
        }
        updateText();
    }
    public void updateText()
    {
        textLevel.text = "Level " + level + "  Score " + score + "  Health " + healthBar.healthCurrent
            + "  Defense " + healthBar.ratioDefender + "%  Speed " + player.ratioSpeedCreate;
    }
    public void checkScore()
    {
        if (score > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", score);
        }
        textHighScore.text = "High score " + PlayerPrefs.GetInt("HighScore");
    }
    public void resetLevel()
    {
        level = 1;
        score = 0;
        experience = 0;
    }
}
