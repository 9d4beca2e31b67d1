/*
 * Stores a drop's count range and prefab, serializable for Unity's Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ItemDrop
{
    public int min, max;
    public GameObject item ;

    public ItemDrop() 
    {
        
    }
}
