using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Each function here occurs when its corresponding button is pressed in the game.
public class TitleScreenBehavior : MonoBehaviour
{
    public AudioSource Audio;

    public Button playButton;
    public Text playButtonText;

    public void playGame()
    {
        Debug.Log("Starting Game");
        // calls load using the string representation rather than the index integer.
        // this is more readable and allows us to add scenes later without the risk of forgetting
        // to mess with the settings building so that the scene's index changes.
        SceneManager.LoadScene("MainScene");

    }

    public void openTutorial()
    {
        Debug.Log("Opening tutorial");
    }

    public void openOptions()
    {
        Debug.Log("Slider");
    }

    public void exitGame()
    {
        Debug.Log("Quitting Game");
        // Quits the application.
        Application.Quit();
    }

    /// <summary>
    /// The play button is shown only while the music is not playing.
    /// </summary>
    public void Update()
    {
        // Workaround to prevent MP3s being played from autostarting - they seem to be buggy in Unity.
        // The the music player can be visible and other important text without it playing the song again.
        if (!Audio.isPlaying)
        {
            playButton.enabled = true;
            playButton.image.enabled = true;
            playButtonText.enabled = true;
        }
        else
        {
            playButton.enabled = false;
            playButton.image.enabled = false;
            playButtonText.enabled = false;
        }
    }

	public void Start()
	{
        // Enabling Cursor here allows the player to interact with the menu using the mouse.
        UnityEngine.Cursor.visible = true;
        UnityEngine.Cursor.lockState = CursorLockMode.None;

        // starts the game with the "play" option disabled because the music is not playing yet.
        playButton.enabled = false;
        // The button starts hidden and appears once Update sees the music stopped.
        playButton.image.enabled = false;
        playButtonText.enabled = false;
    }

    public void PlayMusic()
    {
        // Starting the music hides the play button again until it ends.
        Audio.Play();
    }

}
