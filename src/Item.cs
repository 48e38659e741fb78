/*
 * Editor-created item asset. Its id selects shop labels, purchase and border dialogs, and border
 * flags.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Item", menuName = "Inventory/Item")]
public class Item : ScriptableObject
{
    public int id;
    public string nom;
    public string description;
    public Sprite image;
}
