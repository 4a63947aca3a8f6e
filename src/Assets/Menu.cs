/*
 * Main menu controls. They show the saved coin total every frame, open the gameplay scene, and set
 * the global audio volume from a slider with a mute toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    bool isMute;
    public Slider slider;
    public Text CoinsText;
    public int Coins;
    public static int cardInt;

    public void Update()
    {
        CoinsText.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    public void startgame()
    {
        SceneManager.LoadScene("GamePlay");
    }

    public void soundslider()
    {
        AudioListener.volume = slider.value;
    }

    public void muteToggle()
    {

        // Unmuting restores the slider's current value. Muting sets the volume to 0 and leaves the
        // slider unchanged.
        if (isMute)
        {
            Debug.Log("musicon");
            AudioListener.volume = slider.value;
            isMute = false;
        }
        else
        {
            Debug.Log("musicoff");
            isMute = true;
            AudioListener.volume = 0;
        }
    }

    public void quit()
    {
        Debug.Log("Thanks For Playing");
        Application.Quit();
    }
}
