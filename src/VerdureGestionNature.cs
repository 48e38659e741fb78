using UnityEngine;

public class VerdureGestionNature : MonoBehaviour
{
    /// <summary>
    /// The most points one pickup may give.
    /// </summary>
    private const int MAX_POINTS = 10;

    public int nbPoints;

    void Start()
    {
        // On s'assure que l'objet ne donne pas + de 10 points de verdure (pour le win nature dans PlayerNature)
        if (nbPoints > MAX_POINTS)
        {
            // This only logs; nbPoints keeps its value and is still awarded.
            Debug.LogError("nbPoints ne peut pas être supérieur à " + MAX_POINTS);
            return;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerNature.instance.WinNature(nbPoints);
            // Zeroed so each pickup pays once; later touches award 0.
            nbPoints = 0;
        }
    }
}
