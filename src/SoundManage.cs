/*
 * Plays the AudioSource at the given index; an index outside sounds throws.
 */
using UnityEngine;

public class SoundManage : MonoBehaviour
{
    public AudioSource[] sounds;
    public void playSound(int index)
    {
        sounds[index].Play();
    }
}
