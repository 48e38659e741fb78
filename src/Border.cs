/*
 * Blocks the player at a map edge until they carry a required item. On a collision with the player
 * it checks the shared inventory. If the item is there, it sets the matching progression flag on
 * the player's movement component and turns off the blocking collider. Otherwise it starts a
 * dialog situation chosen by the item's id.
 */
using UnityEngine;

public class Border : MonoBehaviour
{
    public Item itemNeeded;
    public BoxCollider2D forestCollider;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Player"))
        {
            Debug.Log("JE TOUCHE LA BORDEER");
            if (Inventory.instance.hasItem(itemNeeded) == true)
            {
                Debug.Log("Je possède l'item nécessaire");
                // The id must be 1 to 4, because ispassed holds four flags. For example, id 2 sets
                // ispassed[1], which PlayerMovement waits on at stage 3.
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().ispassed[itemNeeded.id - 1] = true;
                forestCollider.enabled = false;
            }
            else
            {
                Debug.Log("Je n'ai pas l'item nécessaire");
                // An id outside 1 to 4 matches no case, so the player is stopped and no dialog is
                // shown.
                switch (itemNeeded.id)
                {
                    case 1:
                        Dialog.instance.setSituation("borderChaussure");
                        break;
                    case 2:
                        Dialog.instance.setSituation("borderBaton");
                        break;
                    case 3:
                        Dialog.instance.setSituation("borderRechaud");
                        break;
                    case 4:
                        Dialog.instance.setSituation("borderTente");
                        break;
                }
            }
        }
    }
}
