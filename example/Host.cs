// Plays the Unity engine's part for the card game: builds the MainMenu and GamePlay scenes' objects in code,
// runs frames, turns typed commands into the buttons' clicks and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    // The standard card back, then the six in Shop's order: the numbers that "Used" holds.
    static readonly string[] Backs = { "CardBack", "YellowCard", "GreenCard", "RedCard", "BunnaBlueCard", "BunnaGreenCard", "BunnaYellowCard" };
    /// <summary>
    /// The colour words that "buy" takes, in the order of BuyButton, UseButton and the buy actions;
    /// Colours[i] names the back at Backs[i + 1].
    /// </summary>
    static readonly string[] Colours = { "yellow", "green", "red", "bunnablue", "bunnagreen", "bunnayellow" };

    public static Menu menu;
    public static Shop shop;
    public static GameManager manager;
    public static Mechanics mechanics;
    /// <summary>
    /// Seven rows of 13 objects, one row per entry of Backs, rebuilt with each GamePlay scene;
    /// Screen names the back whose row's first object is active.
    /// </summary>
    static GameObject[][] backs;
    /// <summary>
    /// Set through Application.quitting by the quit commands; Main stops reading once it is true.
    /// </summary>
    public static bool quit;

    /// <summary>
    /// Registers both builders so that LoadScene can make either scene by name.
    /// </summary>
    static Host()
    {
        SceneManager.scenes["MainMenu"] = MainMenu;
        SceneManager.scenes["GamePlay"] = GamePlay;
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        // The loop also ends when input runs out, as ReadLine gives null then.
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Type(line));
        }
    }

    public static void Start()
    {
        // Cleared so that a start after a quit runs again; the two seconds (four frames) let the
        // new behaviours run Start before the first screen.
        quit = false;
        SceneManager.LoadScene("MainMenu");
        Frames(2);
    }

    // A typed line: its click, then 2 seconds of game time and the screen; the scene's commands if it is unknown.
    public static string Type(string line)
    {
        // A line that names no command of the active scene, or has a bad argument, passes no time.
        if (!Route(line))
        {
            return SceneManager.activeScene == "MainMenu"
                ? "commands: play, volume V (0..1), mute, buy COLOUR, use N (1..6), card, quit"
                : "commands: pick N (slot 1..13), restart, menu, quit";
        }
        Frames(2);
        return Screen();
    }

    public static bool Route(string line)
    {
        // The added space makes words[1] exist even for one word: "play" splits into "play" and an
        // empty word.
        string[] words = (line.Trim() + " ").Split(' ');
        // An argument that is not a whole number gives 0, so "use x" reads UseButton[-1], which
        // throws and is caught below as an unknown line.
        int number = int.TryParse(words[1], out int parsed) ? parsed : 0;
        try
        {
            // Scene and verb form one key, so a verb works only in its own scene: "pick 1" on the
            // main menu falls to default.
            switch (SceneManager.activeScene + " " + words[0])
            {
                case "MainMenu play":
                    menu.startgame();
                    break;
                case "MainMenu volume":
                    // The invariant culture reads "0.25" with a point whatever the locale; text
                    // that is no number throws FormatException. The value is set before the
                    // handler runs, as when the slider is moved.
                    menu.slider.value = float.Parse(words[1], CultureInfo.InvariantCulture);
                    menu.soundslider();
                    break;
                case "MainMenu mute":
                    menu.muteToggle();
                    break;
                case "MainMenu buy":
                    // An unknown colour gives -1, and BuyButton[-1] throws, which ends as an
                    // unknown line.
                    int colour = Array.IndexOf(Colours, words[1]);
                    // A hidden button takes no click, so buying an owned back does nothing and
                    // shows no message.
                    if (shop.BuyButton[colour].activeSelf)
                    {
                        new Action[] { shop.YellowBuy, shop.GreenBuy, shop.RedBuy, shop.BunnaBlueBuy, shop.BunnaGreen, shop.BunnaYellow }[colour]();
                    }
                    break;
                case "MainMenu use":
                    // "use 3" checks UseButton[2], the red one, and passes 3 itself to Use.
                    if (shop.UseButton[number - 1].activeSelf)
                    {
                        shop.Use(number);
                    }
                    break;
                case "MainMenu card":
                    manager.GenImage();
                    break;
                case "MainMenu quit":
                    menu.quit();
                    break;
                case "GamePlay pick":
                    // "pick N" names the slot, not the card: the slot's position is matched to the
                    // card lying there, and that card's index plus 2 is passed, so Cards[0] ("Card
                    // 2") gives 2.
                    Vector3 slot = mechanics.SpawnPosition[number - 1].transform.position;
                    if (!mechanics.BlockImage.activeSelf)
                    {
                        mechanics.Card(Array.FindIndex(mechanics.Cards, card => card.transform.position == slot) + 2);
                    }
                    break;
                case "GamePlay restart":
                    mechanics.restart();
                    break;
                case "GamePlay menu":
                    mechanics.Menu();
                    break;
                case "GamePlay quit":
                    mechanics.quit();
                    break;
                default:
                    return false;
            }
            return true;
        }
        catch (Exception e) when (e is IndexOutOfRangeException or FormatException)
        {
        }
        return false;
    }

    // Game time passes in frames of half a second.
    public static void Frames(float seconds)
    {
        // Runs whole half-second frames until the time is reached or passed: 2 gives four frames,
        // 1.5 three, and 0.3 one.
        for (float passed = 0; passed < seconds; passed += 0.5f)
        {
            MonoBehaviour.RunFrame(0.5f);
        }
    }

    public static string Screen()
    {
        if (SceneManager.activeScene == "MainMenu")
        {
            // Copies are named with "(Clone)", so this finds the card that "card" made last.
            GameObject card = SceneManager.objects.LastOrDefault(o => o.name.EndsWith("(Clone)"));
            return "MainMenu  coins: " + menu.CoinsText.text + "  volume: " + AudioListener.volume
                + "\n" + string.Join("  ", Colours.Select((colour, i) => colour + ": " + (shop.BuyButton[i].activeSelf ? "Buy" : "Use")))
                + (shop.InsuficientText.activeSelf ? "\nNot enough coins" : "")
                + (card ? "\ncard: " + card.name + " at " + card.transform.position : "");
        }
        // Lives counts the life images that still test true, that is, not destroyed.
        return "GamePlay  coins: " + mechanics.CoinsText.text + "  find: " + mechanics.CardValueText.text
            + "  lives: " + mechanics.Lives.Count(life => life) + "  back: " + Backs[Array.FindIndex(backs, back => back[0].activeSelf)]
            + (mechanics.WinUI.activeSelf ? "\nYou win!" : "") + (mechanics.LoseUI.activeSelf ? "\nYou lose!" : "")
            + (mechanics.BlockImage.activeSelf ? "\npicks blocked" : "");
    }

    static GameObject Make(string name, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Menu and Shop share one Text, so coin changes by either show in one place. The slider starts
    /// at 1, the listener's starting volume.
    /// </summary>
    static void MainMenu()
    {
        Text coins = Make("CoinsText").AddComponent<Text>();
        menu = Make("Menu").AddComponent<Menu>();
        menu.slider = Make("Slider").AddComponent<Slider>();
        menu.slider.value = 1;
        menu.CoinsText = coins;
        shop = Make("Shop").AddComponent<Shop>();
        shop.CoinsText = coins;
        shop.InsuficientText = Make("InsuficientText", false);
        shop.BuyButton = Colours.Select(colour => Make("Buy " + colour)).ToArray();
        shop.UseButton = Colours.Select(colour => Make("Use " + colour, false)).ToArray();
        manager = Make("GameManager").AddComponent<GameManager>();
        manager.transform.position = new Vector3(0, 2, 0);
        manager.CardList = Backs.Select(back => Make(back)).ToArray();
    }

    // DeckShuffle is made first, so that it shuffles the slots before Mechanics lays the cards on them.
    static void GamePlay()
    {
        // Slot N lies at x = N - 1, from 0 to 12.
        GameObject[] slots = Enumerable.Range(0, 13).Select(i => new GameObject("Slot " + (i + 1)) { transform = { position = new Vector3(i, 0, 0) } }).ToArray();
        DeckShuffle shuffle = Make("DeckShuffle").AddComponent<DeckShuffle>();
        // ToArray gives DeckShuffle its own array, so SpawnPosition keeps slot N at index N - 1
        // whatever order decklist is put in.
        shuffle.decklist = slots.ToArray();
        mechanics = Make("Mechanics").AddComponent<Mechanics>();
        mechanics.DS = shuffle;
        mechanics.CardValueText = Make("CardValueText").AddComponent<Text>();
        mechanics.CoinsText = Make("CoinsText").AddComponent<Text>();
        mechanics.Lives = Enumerable.Range(1, 3).Select(i => Make("Life " + i).AddComponent<Image>()).ToArray();
        mechanics.WinUI = Make("WinUI", false);
        mechanics.LoseUI = Make("LoseUI", false);
        mechanics.BlockImage = Make("BlockImage");
        // Cards[i] is named "Card " + (i + 2), from 2 to 14, matching the plus 2 in Route.
        mechanics.Cards = Enumerable.Range(2, 13).Select(value => Make("Card " + value)).ToArray();
        mechanics.SpawnPosition = slots;
        // Only the first row, the standard back, starts active.
        backs = Backs.Select((back, i) => Enumerable.Range(0, 13).Select(card => Make(back, i == 0)).ToArray()).ToArray();
        mechanics.CardBack = backs[0];
        mechanics.YellowCardBack = backs[1];
        mechanics.GreenCard = backs[2];
        mechanics.RedCard = backs[3];
        mechanics.BunnaBlueCard = backs[4];
        mechanics.BunnaGreenCard = backs[5];
        mechanics.BunnaYellow = backs[6];
    }
}
