/*
 * Drives the menu buttons and keeps the round buttons spinning. It switches between the pause
 * menu, which freezes time, and the game-over menu, which moves a second camera to the player and
 * leaves time running. It also grants one-time stat bonuses for the rate and facebook buttons, and
 * quits. STATE is 1 while a menu is open and 0 otherwise. Leaving the game-over menu starts a new
 * run through HealthBarPlayer.NEWGAME.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonManage : MonoBehaviour {
    public GameObject menu;
    public GameObject highScore;
    public GameObject[] pauseStart;
    public GameObject[] buttons;
    public Camera camera2;
    public PlayerTank player;
    public HealthBarPlayer healthPlayer;
    /// <summary>
    /// Entries 0 and 1 belong to the rate bonus, and entries 2 and 3 to the facebook bonus.
    /// </summary>
    public GameObject[] iconRateFacebook;
    public Level level;
    public int STATE = 0;
    public CreateGooglePlay leaderBoard;
    string URLRate = "https://play.google.com";
    string URLFacebook = "fb://page/";
	void Start()
	{

        // A stored value of 5 means the bonus was already claimed, so its icons stay hidden.
        if (PlayerPrefs.GetInt("Defense") == 5)
        {
            iconRateFacebook[0].SetActive(false);
            iconRateFacebook[1].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Speed") == 5)
        {
            iconRateFacebook[2].SetActive(false);
            iconRateFacebook[3].SetActive(false);
        }
	}
    public void rate()
    {
        PlayerPrefs.SetInt("Defense", 5);
        // The bonus is added to the live value as well as stored. HealthBarPlayer.reset later
        // reloads the value from the stored "Defense" key.
        player.healthBar.ratioDefender += 5;
        level.updateText();
        Application.OpenURL(URLRate);
        iconRateFacebook[0].SetActive(false);
        iconRateFacebook[1].SetActive(false);
    }
    public void facebook()
    {
        PlayerPrefs.SetInt("Speed", 5);
        player.ratioSpeedCreate += 5;
        level.updateText();
        Application.OpenURL(URLFacebook);
        iconRateFacebook[2].SetActive(false);
        iconRateFacebook[3].SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // Each button orbits this object's position around the z axis at 20 degrees per second
            // and also spins on its own center.
            buttons[i].transform.RotateAround(transform.position, new Vector3(0, 0, -10), 20 * Time.deltaTime);
        }
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].transform.Rotate(new Vector3(0, 0, 20 * Time.deltaTime));
        }
    }
    public void ShowMenu()
    {
        STATE = 1;
        menu.SetActive(true);
        highScore.SetActive(true);
        pauseStart[0].SetActive(true);
        pauseStart[1].SetActive(false);
        // A time scale of zero pauses physics and scaled timers until HideMenu sets it back to 1.
        Time.timeScale = 0;
    }
    public void HideMenu()
    {
        Time.timeScale = 1;
        STATE = 0;
        menu.SetActive(false);
        highScore.SetActive(false);
    }
    public void showMenuNotTime()
    {
        STATE = 1;
        // The second camera takes over at the player's last position, because the death sequence
        // deactivates the player object.
        camera2.transform.position = player.transform.position;
        camera2.gameObject.SetActive(true);
        pauseStart[0].SetActive(false);
        pauseStart[1].SetActive(true);
        menu.SetActive(true);
        highScore.SetActive(true);
    }
    public void HideMenuNotTime()
    {
        STATE = 0;
        camera2.gameObject.SetActive(false);
        // The player is reactivated before NEWGAME repositions and resets it.
        player.gameObject.SetActive(true);
        healthPlayer.NEWGAME();
        menu.SetActive(false);
        highScore.SetActive(false);
    }
    public void quit()
    {
        leaderBoard.signOut();
        Application.Quit();
    }
}
