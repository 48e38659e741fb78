/*
 * A trigger that drains the player's nature once, by damageByFactory times the number of objects
 * tagged factory at that moment. For example, 3 factories at 20 each remove 60.
 */
using UnityEngine;

public class LoseNature : MonoBehaviour
{
    public int damageByFactory = 20;
    /// <summary>
    /// Set after the first hit, so entering the trigger again deals no further damage.
    /// </summary>
    private bool lostLife;
    private int nbFactory;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !lostLife)
        {
            nbFactory = GameObject.FindGameObjectsWithTag("factory").Length;
            Debug.Log("il pert de la vie: " + (nbFactory * damageByFactory));
            collision.GetComponent<PlayerNature>().LooseNature(damageByFactory * nbFactory);
            lostLife = true;
        }
    }
}
