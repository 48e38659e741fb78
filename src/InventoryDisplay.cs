using UnityEngine;
using UnityEngine.UI;

public class InventoryDisplay : MonoBehaviour
{
    public Text inventoryText;

    // Start is called before the first frame update
    void Start()
    {
        inventoryText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilt every frame from the inventory, one line per item, each starting with a newline.
        inventoryText.text = "";
        foreach (Item item in Inventory.instance.getItemList())
        {
            inventoryText.text += "\n" + "1x " + item.nom;
        }
    }
}
