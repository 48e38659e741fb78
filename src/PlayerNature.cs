/*
 * Stores the player's nature points, kept between 0 and maxNature, and mirrors every change onto a
 * slider bar. Damage and bonuses come from other scripts through LooseNature and WinNature.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNature : MonoBehaviour
{
    public static PlayerNature instance;
    public int maxNature = 200;
    public int currentNature;
    public Bar natureBar;
    public int duree = 1000;
    public int TimeDamage;
    public float period = 0.1f;
    private float nextActionTime;

    
    // Start is called before the first frame update
    void Start()
    {
        natureBar.SetMaxNature(maxNature);
        natureBar.SetValue(currentNature);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LooseNature(int damage)
    {
        // A result below zero is raised to 0. For example, 30 minus 60 leaves 0.
        currentNature -= damage;

        if (currentNature < 0)
        {
            currentNature = 0;
        }
        natureBar.SetValue(currentNature);
    }
    public void WinNature(int bonus)
    {
        // Gains are capped at the maximum. With 195 points and a bonus of 10, the value becomes
        // maxNature, 200.
        currentNature += bonus;
        if (currentNature >= maxNature)
        {
            currentNature = maxNature;
        }
        natureBar.SetValue(currentNature);
    }

    void Awake()
    {
        // Only the first instance is kept in the static field, and VerdureGestionNature reaches
        // the player through it.
        if (instance != null)
        {
            Debug.LogWarning("Il y a + d'une instance de PlayerNature");
            return;
        }
        instance = this;
        }
    }
