/*
 * Checks the title scene, build index 0. The tests cover the play button's visibility against the
 * music, the menu buttons' printed lines and quit flag, and the volume slider's mixer value and
 * saved setting. They also cover the music player that survives scene loads. Buttons are pressed
 * through their onClick events, and printed lines are read from what Game.Output captures.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleTests
{
    [Fact]
    public void PlayButtonShowsOnlyWhileTheMusicIsStopped()
    {
        Game.Load(0);
        var menu = Game.Find<TitleScreenBehavior>("Menu");
        // Called by hand before any frame, when all three play parts are still off; the first
        // frame shows them.
        menu.Start();
        Assert.False(menu.playButton.enabled || menu.playButton.image.enabled || menu.playButtonText.enabled);
        Game.Frames(1);
        Assert.True(menu.playButton.enabled && menu.playButton.image.enabled && menu.playButtonText.enabled);
        Game.Click("Music");
        Game.Frames(1);
        Assert.False(menu.playButton.enabled || menu.playButton.image.enabled || menu.playButtonText.enabled);
    }

    [Fact]
    public void MenuButtonsStartTheGameLogAndQuit()
    {
        Game.Load(0);
        Game.Frames(1);
        string log = Game.Output(() => { Game.Click("Tutorial"); Game.Click("Options"); Game.Click("Play"); });
        Assert.Equal("Opening tutorial\nSlider\nStarting Game\n", log.Replace("\r", ""));
        Game.Frames(1);
        Assert.True(Game.Player);
        Game.Load(0);
        Game.Click("Exit");
        Assert.True(Scenes.quit);
        // quit is static and would outlive this test, so it is cleared.
        Scenes.quit = false;
    }

    [Fact]
    public void VolumeSliderSetsTheMixerInDecibelsAndSavesIt()
    {
        PlayerPrefs.SetFloat("MasterVol", 0.1f);
        Game.Load(0);
        Game.Frames(1);
        var volume = Game.Find<SetVolume>("Volume");
        Assert.Equal(0.1f, volume.slider.value);
        Assert.True(volume.mixer.GetFloat("MasterVol", out float decibels));
        // 0.1 is stored as 20·log10(0.1) = −20 dB; 0.5 below gives 20·log10(0.5) ≈ −6.02.
        Assert.Equal(-20, decibels, 3);
        volume.slider.value = 0.5f;
        volume.mixer.GetFloat("MasterVol", out decibels);
        Assert.Equal(-6.02f, decibels, 2);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("MasterVol", 0));
    }

    [Fact]
    public void MusicOutlivesSceneLoadsOnceAndRestartsPast130Seconds()
    {
        Game.Load(0);
        Game.Frames(1);
        GameObject music = GameObject.Find("Music Player");
        Game.Click("Play");
        Game.Frames(2);
        Assert.True(music && Game.Player);
        SceneManager.LoadScene(0);
        Game.Frames(1);
        // With the kept object renamed, Find can only return a copy made by the reload; one frame
        // later that copy is gone.
        music.name = "Kept Music";
        GameObject copy = GameObject.Find("Music Player");
        Game.Frames(1);
        Assert.False(copy);
        Assert.True(music);
        var source = music.GetComponent<AudioSource>();
        // Past 130 s, one frame restarts the track from under 1 s.
        source.time = 130.5f;
        Game.Frames(1);
        Assert.True(source.isPlaying && source.time < 1);
        // The name is restored so the next Game.Load finds this object by name and destroys it.
        music.name = "Music Player";
    }
}
