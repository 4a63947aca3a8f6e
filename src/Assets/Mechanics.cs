/*
 * Runs one card-guessing round. Start draws a hidden value, moves the 13 Cards onto the
 * DeckShuffle decklist positions, and shows only the card-back set chosen by the saved "Used"
 * number. Each Card(Number) call either pays coins and sets IsWin, or counts a miss in Lifes.
 * Update turns the miss count into removed life icons and a loss. Delay runs two seconds after
 * every guess and shows the win or lose panel for whichever flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Mechanics : MonoBehaviour
{
    public DeckShuffle DS;
    public Text CardValueText;
    public Text CoinsText;

    /// <summary>
    /// The value drawn by ValueOutput, from 2 to 14, that Card compares each guess against.
    /// </summary>
    int RandomNum;			
    bool IsWin;				
    bool IsLoose;			
    /// <summary>
    /// Counts misses rather than lives left: Card adds one per wrong guess and Update reacts at 1,
    /// 2 and 3.
    /// </summary>
    public int Lifes;		
    public int Coins;  	
    public GameObject WinUI;
    public GameObject LoseUI;
    public GameObject BlockImage;

    public GameObject[] Cards;			
    public GameObject[] SpawnPosition;	
    public GameObject[] CardBack;
    public GameObject[] YellowCardBack;
    public GameObject[] GreenCard;
    public GameObject[] RedCard;
    public GameObject[] BunnaBlueCard;
    public GameObject[] BunnaGreenCard;
    public GameObject[] BunnaYellow;
    public Image[] Lives;

    public void Start()
    {
       
        ValueOutput();
        // Needs at least 13 entries in both Cards and DS.decklist. Cards[i] takes the position of
        // whatever object sits at decklist[i].
        for (int i = 0; i < 13; i++)
        {
            Cards[i].transform.position = DS.decklist[i].transform.position;
        }

        BlockImage.SetActive(false);

        // Values 1 to 6 each hide every other set and show one. With 0, the default when nothing
        // is saved, or any other number, no branch runs and the scene's own setup stays. Each loop
        // runs to CardBack.Length, so every set array needs at least that many entries.
        if (PlayerPrefs.GetInt("Used") == 1)
        {
            for (int i = 0; i < CardBack.Length; i++)
            {
                CardBack[i].SetActive(false);
                GreenCard[i].SetActive(false);
                RedCard[i].SetActive(false);
                BunnaBlueCard[i].SetActive(false);
                BunnaGreenCard[i].SetActive(false);
                BunnaYellow[i].SetActive(false);
                YellowCardBack[i].SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("Used") == 2)
        {
            for (int i = 0; i < CardBack.Length; i++)
            {
                CardBack[i].SetActive(false);
                YellowCardBack[i].SetActive(false);
                RedCard[i].SetActive(false);
                BunnaBlueCard[i].SetActive(false);
                BunnaGreenCard[i].SetActive(false);
                BunnaYellow[i].SetActive(false);
                GreenCard[i].SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("Used") == 3)
        {
            for (int i = 0; i < CardBack.Length; i++)
            {
                CardBack[i].SetActive(false);
                YellowCardBack[i].SetActive(false);
                GreenCard[i].SetActive(false);
                BunnaBlueCard[i].SetActive(false);
                BunnaGreenCard[i].SetActive(false);
                BunnaYellow[i].SetActive(false);
                RedCard[i].SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("Used") == 4)
        {
            for (int i = 0; i < CardBack.Length; i++)
            {
                CardBack[i].SetActive(false);
                YellowCardBack[i].SetActive(false);
                GreenCard[i].SetActive(false);
                RedCard[i].SetActive(false);
                BunnaGreenCard[i].SetActive(false);
                BunnaYellow[i].SetActive(false);
                BunnaBlueCard[i].SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("Used") == 5)
        {
            for (int i = 0; i < CardBack.Length; i++)
            {
                CardBack[i].SetActive(false);
                YellowCardBack[i].SetActive(false);
                GreenCard[i].SetActive(false);
                RedCard[i].SetActive(false);
                BunnaBlueCard[i].SetActive(false);
                BunnaYellow[i].SetActive(false);
                BunnaGreenCard[i].SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("Used") == 6)
        {
            for (int i = 0; i < CardBack.Length; i++)
            {
                CardBack[i].SetActive(false);
                YellowCardBack[i].SetActive(false);
                GreenCard[i].SetActive(false);
                RedCard[i].SetActive(false);
                BunnaBlueCard[i].SetActive(false);
                BunnaGreenCard[i].SetActive(false);
                BunnaYellow[i].SetActive(true);
            }
        }
    }

    private void Update()
    {
        // Shows the saved coin total, not the Coins field, so it updates on the frame after Card
        // writes PlayerPrefs.
        CoinsText.text = PlayerPrefs.GetInt("Coins").ToString();


        // Icons go from last to first: one miss removes Lives[2], two remove Lives[1], three
        // remove Lives[0]. Because this runs every frame, the matching branch repeats while Lifes
        // stays the same. Above 3, no branch matches.
        if (Lifes == 1)
        {
            Destroy(Lives[2]);
        }
        else if (Lifes == 2)
        {
            Destroy(Lives[1]);
        }
        else if (Lifes == 3)
        {
            Destroy(Lives[0]);
            IsLoose = true;
            BlockImage.SetActive(true);
        }
    }

    public void RandomposSpawn()
    {
        Random.Range(0, 13);
    }

    private void ValueOutput()
    {
        // The integer overload excludes the maximum, so the result is 2 to 14. For example, 12
        // displays as "Q" and 7 displays as "7".
        RandomNum = Random.Range(2, 15);
        if (RandomNum == 11)
        {
            CardValueText.text = "J";
        }
        else if (RandomNum == 12)
        {
            CardValueText.text = "Q";
        }
        else if (RandomNum == 13)
        {
            CardValueText.text = "K";
        }
        else if (RandomNum == 14)
        {
            CardValueText.text = "A";
        }
        else
        {
            CardValueText.text = RandomNum.ToString();
        }
    }

    void Delay()
    {
        // Both flags are checked on their own, so a panel shows for every flag that is set.
        if (IsWin)
        {
            WinUI.SetActive(true);
        }
        if (IsLoose)
        {
            LoseUI.SetActive(true);
        }
    }

    /// <summary>
    /// A match reads the saved coins, adds 100 and writes them back, so 250 becomes 350.
    /// </summary>
    public void Card(int Number)
    {
        if (Number == RandomNum)
        {
            Coins = PlayerPrefs.GetInt("Coins");
            Coins = Coins + 100;
            PlayerPrefs.SetInt("Coins", Coins);
            IsWin = true;
            BlockImage.SetActive(true);
        }
        else
        {
            // Update reacts to the new count on the next frame.
            Lifes++;
        }
        // Called by name, so renaming Delay stops the panels from appearing.
        Invoke("Delay", 2f);
    }

    public void restart()
    {
        // Reloading the scene runs Start again, which draws a new value and resets the fields.
        SceneManager.LoadScene("GamePLay");
    }

    public void quit()
    {
        Application.Quit();
    }

    public void Menu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
