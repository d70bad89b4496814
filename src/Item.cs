using UnityEngine;

public class Item : MonoBehaviour
{
    // Boss bullets remove an item whose countCollision is 0.
    public int countCollision;
}
