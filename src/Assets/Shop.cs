/*
 * Card-back shop. Each buy method checks the saved coin total against a fixed price, deducts it
 * and sets an ownership flag in PlayerPrefs, or shows InsuficientText when coins fall short.
 * Update polls those flags every frame and swaps each owned item's BuyButton for its UseButton.
 * Use stores the chosen number under "Used", which Mechanics and GameManager read.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public Text CoinsText;

    public int Coins;

    public GameObject InsuficientText;
    public GameObject[] BuyButton;
    public GameObject[] UseButton;

    private void Update()
    {
        CoinsText.text = PlayerPrefs.GetInt("Coins").ToString();

        // Index 0 to 5 pairs buttons with yellow, green, red, BunnaBlue, BunnaGreen and
        // BunnaYellow. Update only switches buttons one way: Use on, Buy off.
        if (PlayerPrefs.GetInt("YellowCards") == 1)
        {
            BuyButton[0].SetActive(false);
            UseButton[0].SetActive(true);
        }

        if (PlayerPrefs.GetInt("GreenCards") == 1)
        {
            BuyButton[1].SetActive(false);
            UseButton[1].SetActive(true);
        }

        if (PlayerPrefs.GetInt("RedCards") == 1)
        {
            BuyButton[2].SetActive(false);
            UseButton[2].SetActive(true);
        }
        if (PlayerPrefs.GetInt("BunnaBlueCards") == 1)
        {
            BuyButton[3].SetActive(false);
            UseButton[3].SetActive(true);
        }
        if (PlayerPrefs.GetInt("BunnaGreen") == 1)
        {
            BuyButton[4].SetActive(false);
            UseButton[4].SetActive(true);
        }
        if (PlayerPrefs.GetInt("BunnaYellow") == 1)
        {
            BuyButton[5].SetActive(false);
            UseButton[5].SetActive(true);
        }

    }

    public void YellowBuy()
    {
        // Exactly 100 coins still succeeds and leaves 0.
        if (PlayerPrefs.GetInt("Coins") >= 100)
        {
            Coins = PlayerPrefs.GetInt("Coins");
            Coins = Coins - 100;
            PlayerPrefs.SetInt("Coins", Coins);
            PlayerPrefs.SetInt("YellowCards", 1);
        }
        else
        {
            // Only shown here; nothing in this class hides it again.
            InsuficientText.SetActive(true);
        }
    }
    public void GreenBuy()
    {
        if (PlayerPrefs.GetInt("Coins") >= 500)
        {
            Coins = PlayerPrefs.GetInt("Coins");
            Coins = Coins - 500;
            PlayerPrefs.SetInt("Coins", Coins);
            PlayerPrefs.SetInt("GreenCards", 1);
        }
        else
        {
            InsuficientText.SetActive(true);
        }
    }
    public void RedBuy()
    {
        if (PlayerPrefs.GetInt("Coins") >= 1000)
        {
            Coins = PlayerPrefs.GetInt("Coins");
            Coins = Coins - 1000;
            PlayerPrefs.SetInt("Coins", Coins);
            PlayerPrefs.SetInt("RedCards", 1);
        }
        else
        {
            InsuficientText.SetActive(true);
        }
    }
    public void BunnaBlueBuy()
    {
        if (PlayerPrefs.GetInt("Coins") >= 1500)
        {
            Coins = PlayerPrefs.GetInt("Coins");
            Coins = Coins - 1500;
            PlayerPrefs.SetInt("Coins", Coins);
            PlayerPrefs.SetInt("BunnaBlueCards", 1);
        }
        else
        {
            InsuficientText.SetActive(true);
        }
    }
    public void BunnaGreen()
    {
        if (PlayerPrefs.GetInt("Coins") >= 2000)
        {
            Coins = PlayerPrefs.GetInt("Coins");
            Coins = Coins - 2000;
            PlayerPrefs.SetInt("Coins", Coins);
            PlayerPrefs.SetInt("BunnaGreen", 1);
        }
        else
        {
            InsuficientText.SetActive(true);
        }
    }
    public void BunnaYellow()
    {
        if (PlayerPrefs.GetInt("Coins") >= 2500)
        {
            Coins = PlayerPrefs.GetInt("Coins");
            Coins = Coins - 2500;
            PlayerPrefs.SetInt("Coins", Coins);
            PlayerPrefs.SetInt("BunnaYellow", 1);
        }
        else
        {
            InsuficientText.SetActive(true);
        }
    }


    /// <summary>
    /// Mechanics shows a card-back set for 1 to 6, so Use(3) gives RedCard next game. GameManager
    /// indexes CardList with the same number, so that array needs Nmbr + 1 entries.
    /// </summary>
    public void Use(int Nmbr)
    {
        PlayerPrefs.SetInt("Used", Nmbr);
    }
}
