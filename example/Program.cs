// L'hôte à la place de Unity : construit les scènes "Menu" et "Village" en code,
// comme les scènes Unity les contiennent (images laissées vides), et joue les images depuis l'entrée tapée.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the example game from console lines instead of the Unity player. Main loads the menu
/// scene, then handles each line with Play and prints Screen's one-line summary. Play turns the
/// words into axis values, key presses and button clicks, then steps the engine. Load registers
/// both scene builders before every load, so a scene change by name finds either one. BuildMenu and
/// BuildVillage build the objects and fill the static fields that Play, Screen and the tests read.
/// Whether menu is still alive decides if Play and Screen treat the current scene as the menu or
/// the village.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per engine step, so a line with 50 plays one second of game time.
    /// </summary>
    const float frame = 0.02f;
    /// <summary>
    /// Set by BuildMenu. Once a scene load destroys the menu object, the bool conversion of Object
    /// makes it false, which is how Play and Screen tell the scenes apart.
    /// </summary>
    public static loadScene menu;
    public static Quit quit;
    public static InventoryDisplay inventory;
    public static CreationItem creation;

    public static void Main()
    {
        Load("Menu");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Load(string scene)
    {
        SceneManager.scenes["Menu"] = BuildMenu;
        SceneManager.scenes["Village"] = BuildVillage;
        SceneManager.LoadScene(scene);
    }

    // Une ligne : left, right, up, down tiennent l'axe ; space et e sont pressés à la première image ;
    // play et quit cliquent les boutons ; un nombre N joue N images (sinon une)
    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // With both left and right, left wins and gives -1; down likewise wins over up. A line
        // without these words sets the axis back to 0, so movement never carries over from the
        // previous line.
        Input.axes["Horizontal"] = words.Contains("left") ? -1 : words.Contains("right") ? 1 : 0;
        Input.axes["Vertical"] = words.Contains("down") ? -1 : words.Contains("up") ? 1 : 0;
        if (words.Contains("play") && menu)
        {
            menu.ChargerScene();
        }
        if (words.Contains("quit"))
        {
            if (menu)
            {
                menu.ExitGame();
            }
            else
            {
                quit.leave();
            }
        }
        // The first positive integer word gives the frame count: "left 0 3" plays 3, and a line
        // with no such word, or with only 0 or negatives, plays 1.
        int frames = words.Select(w => int.TryParse(w, out int n) ? n : 0).FirstOrDefault(n => n > 0, 1);
        // Only space and e become key presses. Engine.Step clears keysDown after every step, so
        // they count on the first frame only, while the axes hold for all frames.
        Input.keysDown.UnionWith(words.Intersect(new[] { "space", "e" }));
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(frame);
        }
    }

    public static string Screen()
    {
        if (menu)
        {
            return "year " + menu.year.text + " city " + menu.city.text;
        }
        Vector3 at = GameObject.FindGameObjectWithTag("Player").transform.position;
        Vector3 camera = Camera.main.transform.position;
        Slider bar = PlayerNature.instance.natureBar.slider;
        string inventoryLines = string.Join(", ", inventory.inventoryText.text.Split('\n', StringSplitOptions.RemoveEmptyEntries));
        // Invariant formatting keeps a decimal point on any machine. With one decimal, a player at
        // (16.2929, 0.7071) prints as "at (16.3, 0.7)".
        return FormattableString.Invariant($"at ({at.x:0.0}, {at.y:0.0}) camera ({camera.x:0.0}, {camera.y:0.0}) nature {bar.value}/{bar.maxValue}")
            + " | dialog: " + Shown(Dialog.instance.dialogText.gameObject)
            + " | shop: " + Shown(GenerateMap.instance.textEObject)
            + " | inventory: " + inventoryLines;
    }

    static string Shown(GameObject text)
    {
        // The renderer's alpha decides visibility, not the text. A text hidden with alpha 0 still
        // holds its last words, and it shows here as an empty string.
        return text.GetComponent<CanvasRenderer>().GetAlpha() > 0 ? text.GetComponent<Text>().text : "";
    }

    static void BuildMenu()
    {
        menu = new GameObject("Menu").AddComponent<loadScene>();
        menu.nextYear = "2020";
        menu.nom = "Village";
        menu.scene = "Village";
        menu.animmator = menu.gameObject.AddComponent<Animator>();
        menu.year = Ui("Year").GetComponent<Text>();
        menu.city = Ui("City").GetComponent<Text>();
    }

    static void BuildVillage()
    {
        string[] noms = { "Chaussures", "Bâton", "Réchaud", "Tente" };
        Item[] items = new Item[noms.Length];
        for (int i = 0; i < noms.Length; i++)
        {
            items[i] = ScriptableObject.CreateInstance<Item>();
            items[i].id = i + 1;
            items[i].nom = items[i].name = noms[i];
        }

        GameObject player = Box("Player", 17, 0, 1, 1, false);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<PlayerMovement>().speed = 5;
        PlayerNature nature = player.AddComponent<PlayerNature>();
        nature.currentNature = 100;
        nature.natureBar = new GameObject("NatureBar").AddComponent<Bar>();
        nature.natureBar.slider = nature.natureBar.gameObject.AddComponent<Slider>();

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(17, 0, -10);
        camera.AddComponent<Camera>();
        CameraMouvement follow = camera.AddComponent<CameraMouvement>();
        follow.target = player.transform;
        follow.smoothing = 0.1f;
        follow.minPosition = new Vector2(-17, 0);
        follow.maxPosition = new Vector2(17, 60);

        Dialog dialog = new GameObject("Dialog").AddComponent<Dialog>();
        dialog.dialogActive = true;
        dialog.dialogBox = Ui("DialogBox");
        dialog.dialogText = Ui("DialogText").GetComponent<Text>();
        dialog.instructionText = Ui("Instruction").GetComponent<Text>();
        new GameObject("Inventory").AddComponent<Inventory>();
        inventory = new GameObject("InventoryDisplay").AddComponent<InventoryDisplay>();
        inventory.inventoryText = Ui("InventoryText").GetComponent<Text>();

        GenerateMap map = new GameObject("GenerateMap").AddComponent<GenerateMap>();
        (map.chaussures, map.baton, map.rechaud, map.tente) = (items[0], items[1], items[2], items[3]);
        (map.GO_chaussures, map.GO_baton, map.GO_rechaud, map.GO_tente) = (Prefab("Chaussures"), Prefab("Baton"), Prefab("Rechaud"), Prefab("Tente"));
        (map.panelE, map.Ebutt, map.textE, map.textEObject) = (Ui("PanelE"), Ui("Ebutt"), Ui("TextE"), Ui("TextEObject"));
        map.pVillage.Add(Prefab("Village"));
        GameObject boutique = Prefab("Boutique");
        // The shop trigger is created at (0, -3) and then parented to the boutique prefab at the
        // origin. SetParent keeps its world position, so every copy carries it 3 units below
        // wherever the copy is placed, under the name Shop that the tests look up.
        GameObject shop = Box("Shop", 0, -3, 4, 2, true);
        shop.AddComponent<Shopping>();
        shop.transform.SetParent(boutique.transform);
        map.pBoutique.Add(boutique);
        GameObject usine = Prefab("Usine");
        usine.tag = "factory";
        map.pUsine.Add(usine);

        // Each item i gets a band of forest: a solid border at y = 33 + 10i, a LoseNature trigger
        // 3 units higher, and three greenery patches at x -10, 0 and 10 another 3 higher. For i =
        // 2 that is y 53, 56 and 59.
        for (int i = 0; i < items.Length; i++)
        {
            Border border = Box("Border", 0, 33 + 10 * i, 60, 1, false).AddComponent<Border>();
            border.itemNeeded = items[i];
            border.forestCollider = border.GetComponent<BoxCollider2D>();
            Box("LoseNature", 0, 36 + 10 * i, 60, 1, true).AddComponent<LoseNature>();
            for (int x = -10; x <= 10; x += 10)
            {
                Verdure(x, 39 + 10 * i);
            }
        }
        creation = new GameObject("CreationItem").AddComponent<CreationItem>();
        // The template greenery is built like the others, then deactivated at once, before any
        // frame, so it gets no messages and no collisions. Copies made by the stub Instantiate are
        // active.
        creation.myPrefab = Verdure(0, 0);
        creation.myPrefab.SetActive(false);
        quit = new GameObject("Quit").AddComponent<Quit>();
    }

    static GameObject Verdure(float x, float y)
    {
        GameObject verdure = Box("Verdure", x, y, 2, 2, true);
        verdure.AddComponent<VerdureGestionNature>().nbPoints = 10;
        return verdure;
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool trigger)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0);
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return gameObject;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // Inactive so the template stays out of tag searches, physics and frame messages until
        // copied.
        prefab.SetActive(false);
        return prefab;
    }

    static GameObject Ui(string name)
    {
        GameObject ui = new GameObject(name);
        ui.AddComponent<CanvasRenderer>();
        ui.AddComponent<Text>();
        return ui;
    }
}
