/*
 * Holds the player's collected items as a shared list reached through the static instance.
 * Shopping adds to it, Border queries it, and InventoryDisplay reads it through getItemList.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public static Inventory instance;
    public List<Item> content = new List<Item>();

    void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    //Ajoute l'item dans l'inventaire
    public void addItem(Item item)
    {
        // Repeats are refused, so any item asset appears at most once among the entries added
        // through addItem.
        if (content.Contains(item))
        {
            Debug.LogWarning("Vous possédez déjà un " + item.name + " dans votre inventaire.");
            return;
        }
        content.Add(item);
    }

    public bool hasItem(Item item)
    {
        if (content.Contains(item))
        {
            return true;
        }
        return false;
    }

    public List<Item> getItemList()
    {
        return content;
    }
}
