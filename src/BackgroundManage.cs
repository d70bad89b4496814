/*
 * Keeps the scene's background objects; closeDoor shows the door and HideNextDoor hides the next
 * door.
 */
using UnityEngine;

public class BackgroundManage : MonoBehaviour
{
    public GameObject[] blurBackground;
    public int indexBlurBg;
    public GameObject door;
    public GameObject nextDoor;
    public void closeDoor()
    {
        door.SetActive(true);
    }
    public void HideNextDoor()
    {
        nextDoor.SetActive(false);
    }
}
