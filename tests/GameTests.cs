/*
 * Drives the example scenes through Program as the console host does. Each test loads a scene,
 * sets positions or fields by hand where needed, plays frames with Program.Play, and checks
 * positions, component fields, logs or the Screen text. All of this lives in static state: the
 * scene list, Input, Engine, Program's fields and the instance properties. So the assembly
 * attribute turns off parallel runs, and each test begins with a load, which destroys every object
 * the previous test left. Near compares positions within 0.05 per axis, since they build up from
 * float steps of 0.02 s.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Chaque test charge une scène de l'exemple et joue ses images comme l'hôte
public class GameTests
{
    static GameObject player => GameObject.FindGameObjectWithTag("Player");
    static PlayerNature nature => PlayerNature.instance;
    static GenerateMap map => GenerateMap.instance;

    /// <summary>
    /// Load, then one empty frame, so Awake and Start have run on the new scene before a test looks
    /// at it.
    /// </summary>
    static void Village()
    {
        Program.Load("Village");
        Program.Play("");
    }

    // Le joueur et la caméra ensemble, puisque le joueur reste dans la vue
    static void Place(float x, float y)
    {
        player.transform.position = new Vector3(x, y, 0);
        Camera.main.transform.position = new Vector3(x, y, -10);
    }

    static void Near(double x, double y, Vector3 position)
    {
        Assert.Equal(x, position.x, 0.05);
        Assert.Equal(y, position.y, 0.05);
    }

    static GameObject Plot(int column, int line) => (GameObject)map.plot[column, line];

    static Shopping ShopAt(int column, int line) => Plot(column, line).transform.Find("Shop").GetComponent<Shopping>();

    /// <summary>
    /// Captures what Debug writes to the console during action. Restoring Console.Out in finally
    /// sends later output to the real console again, even when action throws.
    /// </summary>
    static string Logs(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter logs = new StringWriter();
        Console.SetOut(logs);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return logs.ToString();
    }

    [Fact]
    public void VillageStarts()
    {
        Village();
        // Plot columns sit at x -17, 0 and 17, and lines at y 26, 13 and 0. The test expects plot
        // (2, 2), at the player's start (17, 0), to be empty, the boutique at (0, 0), and villages
        // everywhere else.
        int[] xs = { -17, 0, 17 }, ys = { 26, 13, 0 };
        for (int column = 0; column < xs.Length; column++)
        {
            for (int line = 0; line < ys.Length; line++)
            {
                string expected = column == 2 && line == 2 ? null : column == 0 && line == 0 ? "Boutique(Clone)" : "Village(Clone)";
                Assert.Equal(expected, Plot(column, line)?.name);
                if (expected != null)
                {
                    Near(xs[column], ys[line], Plot(column, line).transform.position);
                }
            }
        }
        Assert.Same(map.chaussures, ShopAt(0, 0).sellItem);
        Assert.Contains("nature 100/200 | dialog: Ach... Encore eine gute chournée dans mon fillage! |", Program.Screen());
    }

    [Fact]
    public void Walking()
    {
        Village();
        // Ten frames of 0.02 s at speed 5 give 1 unit of travel. The test expects it along the
        // diagonal, 0.7071 on each axis.
        Program.Play("left up 10");
        Near(17 - 0.7071, 0.7071, player.transform.position);
        Animator animator = player.GetComponent<Animator>();
        Assert.Equal(-1, animator.GetFloat("moveX"));
        Assert.Equal(1, animator.GetFloat("moveY"));
        Assert.True(animator.GetBool("moving"));
        Program.Play("5");
        Assert.False(animator.GetBool("moving"));
        Near(17 - 0.7071, 0.7071, player.transform.position);
        // 200 frames would cover 20 units, but the player stops at the right edge of the stub
        // camera's view. The camera stays at its bound x 17, and half the 16:9 width of a
        // 10-unit-high view is 80/9, about 8.89.
        Program.Play("right 200");
        Assert.Equal(17 + 80 / 9.0, player.transform.position.x, 0.2);
        Program.Play("down 200");
        Assert.Equal(-5, player.transform.position.y, 0.1);
    }

    [Fact]
    public void CameraFollows()
    {
        Village();
        player.transform.position = new Vector3(12, 3, 0);
        Program.Play("");
        // One frame moves the camera a tenth of the way from (17, 0) toward (12, 3), giving (16.5,
        // 0.3), which matches smoothing 0.1.
        Near(16.5, 0.3, Camera.main.transform.position);
        player.transform.position = new Vector3(20, -4, 0);
        Program.Play("200");
        Near(17, 0, Camera.main.transform.position);
        Camera.main.transform.position = new Vector3(-12, 60, -10);
        player.transform.position = new Vector3(-19, 64, 0);
        Program.Play("200");
        Near(-17, 60, Camera.main.transform.position);
    }

    [Fact]
    public void DialogueGoesOnWithSpace()
    {
        Village();
        Program.Play("space");
        Assert.Equal("Ch'ai très enfie te me balader", Dialog.instance.dialogText.text);
        Program.Play("space");
        Program.Play("space");
        Program.Play("space");
        Assert.False(Dialog.instance.dialogActive);
        Assert.Equal("Che defrai aller au Nord dans la forêt ja !", Dialog.instance.dialogText.text);
        Assert.Equal(0, Dialog.instance.dialogBox.GetComponent<CanvasRenderer>().GetAlpha());
        Assert.Equal(0, Dialog.instance.dialogText.GetComponent<CanvasRenderer>().GetAlpha());
        Assert.Equal(0, Dialog.instance.instructionText.GetComponent<CanvasRenderer>().GetAlpha());
    }

    [Fact]
    public void ShoppingBuysOnce()
    {
        Village();
        // (-17, 23) is the centre of the shop trigger, 3 units below the boutique at (-17, 26).
        Place(-17, 23);
        Program.Play("2");
        Assert.Contains("| shop: Chaussures de marche |", Program.Screen());
        // At y 18 the player is clear of the 4x2 trigger. The test expects the text hidden and e
        // to buy nothing there.
        Place(-17, 18);
        Program.Play("");
        Assert.Contains("| shop:  |", Program.Screen());
        Program.Play("e");
        Assert.Empty(Inventory.instance.content);
        Place(-17, 23);
        Program.Play("");
        Program.Play("e");
        Program.Play("");
        Assert.EndsWith("dialog: Je fous prendrais zes chauzzures en taille Zweiundvierzig Bitte ! | shop:  | inventory: 1x Chaussures", Program.Screen());
        Assert.DoesNotContain("a bien ete ajouté", Logs(() => Program.Play("e")));
        Assert.Single(Inventory.instance.content);
    }

    [Fact]
    public void BorderNeedsItsItem()
    {
        Village();
        // From y 31.5 each frame moves 0.1 up. At about 32 the 1-unit player just touches the
        // border box centred at 33, since a gap of 1 is not less than 1. The next move overlaps
        // and is undone, so the player stays there.
        Place(0, 31.5f);
        Program.Play("up 10");
        Assert.Equal(32, player.transform.position.y, 0.1);
        Assert.Equal("NEIN NEIN NEIN ! Il fa me falloir des chaussures pour marcher plus loin !", Dialog.instance.dialogText.text);
        Assert.False(player.GetComponent<PlayerMovement>().ispassed[0]);
        Inventory.instance.addItem(map.chaussures);
        // One frame down ends the contact, so the next push gives a fresh OnCollisionEnter2D.
        // Staying pressed would keep the old contact and send none.
        Program.Play("down");
        Program.Play("up 30");
        Assert.True(player.GetComponent<PlayerMovement>().ispassed[0]);
        Assert.True(player.transform.position.y > 34);
    }

    [Fact]
    public void StagesFollowBordersAndNature()
    {
        Village();
        PlayerMovement movement = player.GetComponent<PlayerMovement>();
        (int, int)[] factories = { (0, 1), (1, 1), (2, 0), (1, 0) }, shops = { (0, 2), (1, 2), (2, 1) };
        Item[] items = { map.baton, map.rechaud, map.tente };
        for (int i = 0; i < factories.Length; i++)
        {
            // Each round loses 10 nature, marks border i passed and expects a factory at the next
            // factory plot. The first three rounds then expect a village at a shop plot, and after
            // winning 10 nature back, the next item sold there.
            nature.LooseNature(10);
            movement.ispassed[i] = true;
            Program.Play("");
            Assert.Equal("factory", Plot(factories[i].Item1, factories[i].Item2).tag);
            if (i < shops.Length)
            {
                Program.Play("");
                Assert.Equal("Village(Clone)", Plot(shops[i].Item1, shops[i].Item2).name);
                nature.WinNature(10);
                Program.Play("");
                Assert.Same(items[i], ShopAt(shops[i].Item1, shops[i].Item2).sellItem);
            }
        }
        Assert.Equal(8, movement.stage);
    }

    [Fact]
    public void NatureLostToFactoriesAndWonOnGreenery()
    {
        Village();
        map.generateUsine(1, 1);
        map.generateUsine(2, 0);
        // The LoseNature trigger at y 36 overlaps the player once its centre passes 35, and 10
        // frames up from 34.6 reach 35.6. With two factories built, the test expects nature to
        // drop from 100 to 60.
        Place(0, 34.6f);
        Program.Play("up 10");
        Assert.Equal(60, nature.currentNature);
        Program.Play("down 10");
        Program.Play("up 10");
        Assert.Equal(60, nature.natureBar.slider.value);
        Place(0, 39);
        Program.Play("");
        // (0, 37) is clear of both the patch at 39 and the trigger at 36, so the next move to 39
        // is a new entry. Two visits give only one gain, from 60 to 70.
        Place(0, 37);
        Program.Play("");
        Place(0, 39);
        Program.Play("");
        Assert.Equal(70, nature.currentNature);
        nature.currentNature = 195;
        Place(10, 39);
        Program.Play("");
        Assert.Equal(200, nature.natureBar.slider.value);
        nature.currentNature = 30;
        Place(0, 46);
        Program.Play("");
        Assert.Equal(0, nature.natureBar.slider.value);
        Program.creation.myPrefab.GetComponent<VerdureGestionNature>().nbPoints = 11;
        // The stub Instantiate activates the copy, so its scripts start on the next frame and the
        // error is logged there.
        Object.Instantiate(Program.creation.myPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        Assert.Contains("Error: nbPoints ne peut pas être supérieur à 10", Logs(() => Program.Play("")));
    }

    [Fact]
    public void MapPutsShopsAndFactories()
    {
        Village();
        string[] names = { "chaussure", "baton", "rechaud", "tente" };
        Item[] items = { map.chaussures, map.baton, map.rechaud, map.tente };
        GameObject[] pictures = { map.GO_chaussures, map.GO_baton, map.GO_rechaud, map.GO_tente };
        for (int i = 0; i < names.Length; i++)
        {
            // Prefabs are inactive, so the object found by tag is a copy placed by
            // generateBoutique. Destroying it each round leaves one tagged copy at a time.
            pictures[i].tag = "item";
            map.generateBoutique(1, 1, names[i]);
            Assert.Same(items[i], ShopAt(1, 1).sellItem);
            Assert.True(GameObject.FindGameObjectWithTag("item").transform.position.y > 15);
            Object.Destroy(GameObject.FindGameObjectWithTag("item"));
        }
        Assert.Contains("Error: Mauvais paramètre pour objetVente: pioche", Logs(() => map.generateBoutique(1, 1, "pioche")));
        map.generateUsine(2, 1);
        Assert.Equal("factory", Plot(2, 1).tag);
        map.generateBoutiqueTest();
        Assert.Same(map.rechaud, ShopAt(0, 0).sellItem);
        Assert.Same(map.tente, ShopAt(0, 1).sellItem);
        Assert.Same(map.baton, ShopAt(1, 2).sellItem);
        Assert.Same(map.chaussures, ShopAt(1, 1).sellItem);
        Assert.Equal("factory", Plot(1, 0).tag);
    }

    [Fact]
    public void MenuPlaysAndQuits()
    {
        Program.Load("Menu");
        Application.quitRequested = false;
        Program.Play("quit");
        Assert.True(Application.quitRequested);
        Program.Play("play");
        Assert.Equal("year 2020 city Village", Program.Screen());
        Assert.True(Program.menu.animmator.GetBool("Change"));
        // Counting the frame of the click, the menu is still alive after 248 frames (4.96 s) and
        // gone after 253 (5.06 s).
        Program.Play("247");
        Assert.True(Program.menu);
        Program.Play("5");
        Assert.False(Program.menu);
        Assert.StartsWith("at (17.0, 0.0)", Program.Screen());
        Application.quitRequested = false;
        Program.Play("quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void CreationItemPutsGreeneryAtTheCentre()
    {
        // Loaded without the usual extra frame, so the tag is on the template before any frame
        // runs. Instantiate copies tags and the template itself is inactive, so the search finds
        // only the copy.
        Program.Load("Village");
        Program.creation.myPrefab.tag = "verdure";
        Program.Play("");
        Near(0, 0, GameObject.FindGameObjectWithTag("verdure").transform.position);
        nature.LooseNature(50);
        Place(0, 0);
        Program.Play("");
        Assert.Equal(60, nature.currentNature);
    }
}
