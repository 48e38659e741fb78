/*
 * Runs a shared dialog box that plays short scripted lines keyed by situation name. Other scripts
 * call setSituation through the static instance, which resets the line index, activates the box
 * and shows the first line. Each press of Space or joystick button 0 then advances through Next
 * until the lines run out and the box deactivates. Visibility is set every frame through the alpha
 * of the box and both texts, and the objects themselves stay enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoBehaviour
{
    public static Dialog instance;
    public GameObject dialogBox;
    public Text dialogText;
    public Text instructionText;
    public int dialog;
    public bool dialogActive;
    public string situation;
    /// <summary>
    /// This table is filled once in Start. A situation key that was never added here makes the
    /// lookups in Next throw.
    /// </summary>
    Dictionary<string, string[]> ListDialogs = new Dictionary<string, string[]>();

    void Awake()
    {
        // A second copy keeps running but never replaces the static instance, so callers reach the
        // first copy that woke.
        if (instance != null)
        {
            Debug.LogWarning("Il y a + d'une instance de PlayerNature");
            return;
        }
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        dialog = 0;

        string[] d = new string[] { "Ach... Encore eine gute chournée dans mon fillage!",
                                    "Ch'ai très enfie te me balader",
                                    "Che defrai aller au Nord dans la forêt ja !"
        };

        ListDialogs.Add("start", d);

        string[] d1 = new string[] { "Je fous prendrais zes chauzzures en taille Zweiundvierzig Bitte !"
        };

        ListDialogs.Add("boutiqueChaussure", d1);

        string[] d2 = new string[] { "Ze bâton me semble assez long et solide pour moi ! J'achète !"
        };

        ListDialogs.Add("boutiqueBaton", d2);

        string[] d3 = new string[] { " Ze réchaud fa être SEHR PRAKTISCH !" ,
                                    "j'achète tout de zuite !"
        };

        ListDialogs.Add("boutiqueRechaud", d3);

        string[] d4 = new string[] { "J'adore ta tente, mais elle est un peu grosse non ?",
                                     "Ach, tant pis, CH'ACHETE !"
        };

        ListDialogs.Add("boutiqueTente", d4);

        string[] d5 = new string[] { "NEIN NEIN NEIN ! Il fa me falloir des chaussures pour marcher plus loin !"
        };

        ListDialogs.Add("borderChaussure", d5);

        string[] d6 = new string[] { "ACH SCHEISSE !",
                                     "Ch'ai ouplié mes patons te marches ! Che suis trop fatigué !"
        };

        ListDialogs.Add("borderBaton", d6);

        string[] d7 = new string[] { "Kopfertami, je commence à afoir faim !",
                                     "il me faudrait eine réchaud pour mancher !"
        };

        ListDialogs.Add("borderRechaud", d7);

        string[] d8 = new string[] { "Hopla, c'est bientôt l'heure de la sièste !",
                                     "Si che n'ai pas de tente che ne pourrait pas continuer !"
        };

        ListDialogs.Add("borderTente", d8);

        // The scene opens on the start lines only when dialogActive was already true before Start,
        // for example when set on the serialized field.
        if (dialogActive == true)
        {
            setSituation("start");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown("joystick button 0"))
        {
            if (dialogActive == true)
            {
                Next();
            }
        }

        //Les rendre transparent si le dialogue n'est pas actifs
        if (dialogActive == true)
        {
            dialogBox.GetComponent<CanvasRenderer>().SetAlpha(1);
            dialogText.GetComponent<CanvasRenderer>().SetAlpha(1);
            instructionText.GetComponent<CanvasRenderer>().SetAlpha(1);
        }
        else
        {
            dialogBox.GetComponent<CanvasRenderer>().SetAlpha(0);
            dialogText.GetComponent<CanvasRenderer>().SetAlpha(0);
            instructionText.GetComponent<CanvasRenderer>().SetAlpha(0);
        }
    }

    void Next()
    {

        // The length check runs before indexing, so going past the last line only deactivates the
        // box and leaves the last text in place.
        if (dialog >= ListDialogs[situation].Length)
        {
            dialogActive = false;
            return;
        }

        // dialog always points at the next line to show, not the one currently displayed.
        dialogText.text = ListDialogs[situation][dialog];

        dialog += 1;
    }

    /// <summary>
    /// Calling this while another situation is playing replaces that situation at once and restarts
    /// from its first line.
    /// </summary>
    public void setSituation(string sit)
    {
        situation = sit;
        dialog = 0;
        dialogActive = true;
        Next();
    }
}
