using System.Collections.Generic;
using UnityEngine;

public class GenerateMap : MonoBehaviour
{
    public Item chaussures;
    public Item baton;
    public Item rechaud;
    public Item tente;
    public GameObject GO_chaussures;
    public GameObject GO_baton;
    public GameObject GO_rechaud;
    public GameObject GO_tente;
    public GameObject panelE;
    public GameObject Ebutt;
    public GameObject textE;
    public GameObject textEObject;
    public static GenerateMap instance;
    public List<GameObject> pVillage = new List<GameObject>();
    public List<GameObject> pBoutique = new List<GameObject>();
    public List<GameObject> pUsine = new List<GameObject>();
    public int nb_of_plot = 8;
    /// <summary>
    /// Indexed as [column, line]. Each cell holds whatever was last instantiated there, and the
    /// skipped corner stays null until something is placed in it.
    /// </summary>
    public Object[,] plot = new Object[3, 3];
    private int[] xs = new int[] { -17, 0, 17 };
    private int[] ys = new int[] { 26, 13, 0 };

    void Awake()
    {
        // Later copies return early and leave the first instance in place, but they still run
        // Start and generate their own village grid.
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The prompt starts invisible. Every Shopping instance receives these same four objects
        // and toggles their alpha.
        panelE.GetComponent<CanvasRenderer>().SetAlpha(0);
        Ebutt.GetComponent<CanvasRenderer>().SetAlpha(0);
        textE.GetComponent<CanvasRenderer>().SetAlpha(0);
        textEObject.GetComponent<CanvasRenderer>().SetAlpha(0);

        generateVillage();
    }

    /// <summary>
    /// Génere un village sur toutes les cases de la map, sauf la dernière
    /// </summary>
    public void generateVillage()
    {
        for (int column = 0; column < xs.Length; column++)
        {
            for (int line = 0; line < ys.Length; line++)
            {
                if (column == 2 && line == 2)
                {
                    continue;
                }
                else
                {
                    // The integer form of Random.Range excludes its upper bound, so any element of
                    // pVillage can be picked. The list must not be empty.
                    plot[column, line] = Instantiate(pVillage[Random.Range(0, pVillage.Count)], new Vector3(xs[column], ys[line], 0), Quaternion.identity);
                }
            }
        }
    }

    /// <summary>
    /// Génère une boutique sur une case dédiée à la vente d'un certain objet
    /// </summary>
    public void generateBoutique(int column, int line, string objetVente)
    {
        // These gaps offset the displayed item from the shop's origin. They stay 0 only when no
        // case matches, and in that case nothing is spawned.
        float x_gap = 0, y_gap = 0;
        // The old tile is destroyed before the item type is checked, so an unknown objetVente
        // still clears the cell and leaves plot pointing at the destroyed object.
        Destroy(plot[column, line]);
        Item itemVendu = null;
        GameObject itemPrefab = null;

        switch (objetVente)
        {
            case "chaussure":
                itemVendu = chaussures;
                itemPrefab = GO_chaussures;
                x_gap = 0.0f;
                y_gap = 6.1f;
                break;
            case "baton":
                itemVendu = baton;
                itemPrefab = GO_baton;
                x_gap = 0.0f;
                y_gap = 6.11f;
                break;
            case "rechaud":
                itemVendu = rechaud;
                itemPrefab = GO_rechaud;
                x_gap = 0.0f;
                y_gap = 6.1f;
                break;
            case "tente":
                itemVendu = tente;
                itemPrefab = GO_tente;
                x_gap = 2.7f;
                y_gap = 2.27f;
                break;
        }

        // Unity objects test false when unassigned or destroyed, so both the item and its prefab
        // must be set for a shop to be built.
        if (itemVendu && itemPrefab)
        {
            GameObject shop = Instantiate(pBoutique[Random.Range(0, pBoutique.Count)], new Vector3(xs[column], ys[line], 0), Quaternion.identity);
            // The shop prefab needs a child named Shop with a Shopping component. These fields are
            // set right after Instantiate returns and before that component's Start runs, so Start
            // finds the prompt objects already assigned.
            shop.transform.Find("Shop").gameObject.GetComponent<Shopping>().sellItem = itemVendu;
            shop.transform.Find("Shop").gameObject.GetComponent<Shopping>().itemForSale.Add(itemPrefab);
            shop.transform.Find("Shop").gameObject.GetComponent<Shopping>().panelEbutton = panelE;
            shop.transform.Find("Shop").gameObject.GetComponent<Shopping>().Ebutton = Ebutt;
            shop.transform.Find("Shop").gameObject.GetComponent<Shopping>().textEbutton = textE;
            shop.transform.Find("Shop").gameObject.GetComponent<Shopping>().textEbuttonObject = textEObject;
            // Only the shop is stored in plot. A later replacement of this cell destroys the shop
            // but not the item instantiated separately below.
            plot[column, line] = shop;
            Instantiate(itemPrefab, new Vector3(shop.transform.position.x + x_gap, shop.transform.position.y + y_gap, 0), Quaternion.identity);
        }
        else
        {
            Debug.LogError("Mauvais paramètre pour objetVente: " + objetVente);
        }
    }

    /// <summary>
    /// Génere une usine sur la case column, line
    /// </summary>
    public void generateUsine(int column, int line)
    {
        // There is no type switch here, so the cell is replaced every time, with the same
        // destroy-then-instantiate order as for shops.
        Destroy(plot[column, line]);
        plot[column, line] = Instantiate(pUsine[Random.Range(0, pUsine.Count)], new Vector3(xs[column], ys[line], 0), Quaternion.identity);
    }

    /// <summary>
    /// Génere 4 boutiques de test pour des items différents et une usine
    /// </summary>
    public void generateBoutiqueTest()
    {
        // Fills five distinct cells. Column 2 keeps its villages and its empty corner.
        generateBoutique(0, 0, "rechaud");
        generateUsine(1, 0);
        generateBoutique(0, 1, "tente");
        generateBoutique(1, 2, "baton");
        generateBoutique(1, 1, "chaussure");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
