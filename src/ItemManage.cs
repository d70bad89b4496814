/*
 * Brings every item in items back by making its object active again.
 */
using UnityEngine;

public class ItemManage : MonoBehaviour
{
    public Item[] items;
    public void reset()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(true);
        }
    }
}
