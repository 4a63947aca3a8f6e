// The card game's jobs, typed as a player types them into the example that joins the scripts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Cards[i] shows Values[i], so an index here is also an index into Mechanics.Cards.
    /// </summary>
    static readonly string[] Values = { "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" };

    // The main menu with these coins, the green and red card backs not bought and none used.
    static void Start(int coins)
    {
        // PlayerPrefs persist in a file between runs, so each test first resets what it relies on.
        foreach (string key in new[] { "GreenCards", "RedCards", "Used" })
        {
            PlayerPrefs.SetInt(key, 0);
        }
        PlayerPrefs.SetInt("Coins", coins);
        Host.Start();
    }

    // The slot of the card that lies that many values past the one to find: 0 is the right pick.
    static int Slot(int offset)
    {
        // Wraps past the ace: finding "Q" (index 10) with offset 3 gives (10 + 3) % 13 = 0, the
        // "2"; offsets 1 to 12 always give a wrong card.
        int index = (Array.IndexOf(Values, Host.mechanics.CardValueText.text) + offset) % Values.Length;
        // Plus 1 turns the slot's index into the number "pick" takes.
        return Array.FindIndex(Host.mechanics.SpawnPosition, slot => slot.transform.position == Host.mechanics.Cards[index].transform.position) + 1;
    }

    [Fact]
    public void PlayRestartAndMenuReachTheirScenesAndQuitEnds()
    {
        Start(0);
        Assert.StartsWith("commands: play", Host.Type("pick 1"));
        Host.Type("play");
        Assert.Equal("GamePlay", SceneManager.activeScene);
        Mechanics first = Host.mechanics;
        // Restart builds GamePlay again, so a new Mechanics replaces the first.
        Host.Type("restart");
        Assert.NotSame(first, Host.mechanics);
        Host.Type("quit");
        Assert.True(Host.quit);
        // Quitting only sets the flag, so the menu command still runs afterwards.
        Host.Type("menu");
        Assert.Equal("MainMenu", SceneManager.activeScene);
        // Cleared to see the main menu's quit set it again.
        Host.quit = false;
        Host.Type("quit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void VolumeSetsTheSoundAndMuteAgainRestoresTheSlidersVolume()
    {
        Start(0);
        Host.Type("volume 0.25");
        Assert.Equal(0.25f, AudioListener.volume);
        Host.Type("mute");
        Assert.Equal(0f, AudioListener.volume);
        // The second mute brings back the slider's 0.25, not the starting 1.
        Host.Type("mute");
        Assert.Equal(0.25f, AudioListener.volume);
    }

    [Fact]
    public void AGameShowsAValueToFindAndLaysTheThirteenCardsOnTheSlotsWithTheStandardBack()
    {
        Start(0);
        Host.Type("play");
        Assert.Contains(Host.mechanics.CardValueText.text, Values);
        // Sorted by x, the cards' positions equal the slots', so each slot holds exactly one card.
        Assert.Equal(Host.mechanics.SpawnPosition.Select(slot => slot.transform.position), Host.mechanics.Cards.Select(card => card.transform.position).OrderBy(position => position.x));
        Assert.EndsWith("back: CardBack", Host.Screen());
    }

    [Fact]
    public void ARightPickWinsAHundredCoinsBlocksPicksAndShowsTheWinPanelAfterTwoSeconds()
    {
        Start(50);
        Host.Type("play");
        int slot = Slot(0);
        // Route passes no time, so the 1.5 and 0.5 seconds below show the win panel at exactly two
        // seconds after the pick, while the 100 coins come at once.
        Host.Route("pick " + slot);
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        Host.Frames(1.5f);
        Assert.False(Host.mechanics.WinUI.activeSelf);
        Host.Frames(0.5f);
        Assert.True(Host.mechanics.WinUI.activeSelf);
        // A second pick while blocked changes no coins.
        Host.Type("pick " + slot);
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("150", Host.mechanics.CoinsText.text);
    }

    [Fact]
    public void ThreeWrongPicksTakeTheLivesOneByOneBlockPicksAndShowTheLosePanel()
    {
        Start(0);
        Host.Type("play");
        for (int pick = 1; pick <= 3; pick++)
        {
            Assert.False(Host.mechanics.LoseUI.activeSelf);
            // Offsets 1, 2 and 3 give three different wrong cards.
            Host.Type("pick " + Slot(pick));
            Assert.Equal(3 - pick, Host.mechanics.Lives.Count(life => life));
        }
        Assert.True(Host.mechanics.LoseUI.activeSelf);
        // After the loss even the right card earns nothing.
        Host.Type("pick " + Slot(0));
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void BuyingTakesThePriceAndSwapsBuyForUseOrShowsTheMessageAndKeepsTheCoins()
    {
        Start(600);
        // Green takes 500 of the 600; the second "buy green" finds its Buy button hidden, so no
        // message shows, and red is too dear for the 100 left.
        Host.Type("buy green");
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.False(Host.shop.BuyButton[1].activeSelf);
        Assert.True(Host.shop.UseButton[1].activeSelf);
        Host.Type("buy green");
        Assert.False(Host.shop.InsuficientText.activeSelf);
        Host.Type("buy red");
        Assert.True(Host.shop.InsuficientText.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.True(Host.shop.BuyButton[2].activeSelf);
    }

    [Fact]
    public void AUsedCardBackShowsOnTheNextGamesCards()
    {
        Start(1000);
        Host.Type("buy red");
        // "use 3" picks red, the third colour.
        Host.Type("use 3");
        Host.Type("play");
        Assert.All(Host.mechanics.RedCard, back => Assert.True(back.activeSelf));
        Assert.All(Host.mechanics.CardBack, back => Assert.False(back.activeSelf));
    }

    [Fact]
    public void CardMakesTheUsedCardBackAtTheGameManager()
    {
        Start(1000);
        // Red is not yet bought, so its Use button is hidden, "use 3" does nothing and the
        // standard back is made.
        Host.Type("use 3");
        Assert.Contains("card: CardBack(Clone)", Host.Type("card"));
        Host.Type("buy red");
        Host.Type("use 3");
        Host.Type("card");
        GameObject card = SceneManager.objects.Last();
        Assert.Equal("RedCard(Clone)", card.name);
        // The card appears at the GameManager's position, (0, 2, 0).
        Assert.Equal(Host.manager.transform.position, card.transform.position);
    }
}
