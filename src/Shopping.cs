/*
 * Runs a single-purchase shop. When the player enters its trigger, the shared prompt becomes
 * visible. Pressing E or joystick button 1 while in range plays the purchase dialog, hides the
 * prompt and adds the sold item to the inventory. GenerateMap assigns the item and prompt objects
 * when it builds the shop. Visibility works through alpha on four UI objects that every shop
 * shares, so all shops write to the same prompt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shopping : MonoBehaviour
{
    private bool playerInRange;
    public List<GameObject> itemForSale = new List<GameObject>();
    /// <summary>
    /// Set to true on the first purchase whose item id is 1 to 4 and never cleared. From then on,
    /// both the prompt and further purchases stop.
    /// </summary>
    private bool isBuy;
    public Item sellItem;
    public GameObject panelEbutton;
    public GameObject Ebutton;
    public GameObject textEbutton;
    public GameObject textEbuttonObject;

    // Start is called before the first frame update
    void Start()
    {
        panelEbutton.GetComponent<CanvasRenderer>().SetAlpha(0);
        Ebutton.GetComponent<CanvasRenderer>().SetAlpha(0);
        textEbutton.GetComponent<CanvasRenderer>().SetAlpha(0);
        textEbuttonObject.GetComponent<CanvasRenderer>().SetAlpha(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (playerInRange == true)
        {
            // The label is rewritten every frame while the player is in range. An id outside 1 to
            // 4 leaves whatever text was there before.
            switch (sellItem.id)
            {
                case 1:
                    textEbuttonObject.GetComponent<Text>().text = "Chaussures de marche";
                    break;
                case 2:
                    textEbuttonObject.GetComponent<Text>().text = "Bâton de marche";
                    break;
                case 3:
                    textEbuttonObject.GetComponent<Text>().text = "Réchaud";
                    break;
                case 4:
                    textEbuttonObject.GetComponent<Text>().text = "Tente";
                    break;
            }
        }

        // Each shop checks the key on its own, and only shops with playerInRange set respond.
        if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown("joystick button 1"))
        {
            // sellItem goes through Unity's null check. itemForSale only needs one entry, and its
            // prefab is not used here.
            if (playerInRange == true && isBuy == false && sellItem && itemForSale.Count > 0)
            {
                switch (sellItem.id)
                {
                    case 1:
                        Dialog.instance.setSituation("boutiqueChaussure");
                        isBuy = true;
                        break;
                    case 2:
                        Dialog.instance.setSituation("boutiqueBaton");
                        isBuy = true;
                        break;
                    case 3:
                        Dialog.instance.setSituation("boutiqueRechaud");
                        isBuy = true;
                        break;
                    case 4:
                        Dialog.instance.setSituation("boutiqueTente");
                        isBuy = true;
                        break;
                }
                panelEbutton.GetComponent<CanvasRenderer>().SetAlpha(0);
                Ebutton.GetComponent<CanvasRenderer>().SetAlpha(0);
                textEbutton.GetComponent<CanvasRenderer>().SetAlpha(0);
                textEbuttonObject.GetComponent<CanvasRenderer>().SetAlpha(0);
                // Inventory refuses repeats, so adding an item already held only logs a warning.
                Inventory.instance.addItem(sellItem);
                Debug.Log(sellItem.name + " a bien ete ajouté a l'inventaire");
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = true;
            // After a purchase the range flag is still set on entry, but the prompt stays hidden.
            if (isBuy == false)
            {
                panelEbutton.GetComponent<CanvasRenderer>().SetAlpha(1);
                Ebutton.GetComponent<CanvasRenderer>().SetAlpha(1);
                textEbutton.GetComponent<CanvasRenderer>().SetAlpha(1);
                textEbuttonObject.GetComponent<CanvasRenderer>().SetAlpha(1);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // There is no tag check here: any collider leaving the trigger clears playerInRange and
        // hides the shared prompt.
        playerInRange = false;
        panelEbutton.GetComponent<CanvasRenderer>().SetAlpha(0);
        Ebutton.GetComponent<CanvasRenderer>().SetAlpha(0);
        textEbutton.GetComponent<CanvasRenderer>().SetAlpha(0);
        textEbuttonObject.GetComponent<CanvasRenderer>().SetAlpha(0);
    }
}
