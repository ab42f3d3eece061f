/*
 * Checks the runner scene's props: pickups that bob and score, rain that stops under a roof, a
 * window that shatters on contact, and a car driven along its right axis. Each test loads scene 1
 * and runs a frame, then raises contacts or frames and asserts on components and printed audio.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void PickupsBobAddToTheScoreAndVanish()
    {
        Game.Load(1);
        Game.Frames(1);
        Transform diamond = GameObject.Find("Diamond").transform;
        for (int i = 0; i < 100; i++)
        {
            Game.Frames(1);
            // Over 100 frames, 2 s, the diamond's height stays within 0.7 to 1.3.
            Assert.InRange(diamond.position.y, 0.7f, 1.3f);
        }
        string log = Game.Output(() =>
        {
            Game.Enter("Player", GameObject.FindWithTag("money").name);
            Game.Enter("Player", "Diamond");
            Game.Enter("Player", "Bags of Cash");
        });
        // Three pickups total 90, each with its own ding.
        Assert.Equal("Score: 90", Game.Movement.scoreText.text);
        Assert.Equal(3, log.Split("play ding").Length - 1);
        Assert.False(diamond || GameObject.Find("Bags of Cash"));

        GameObject[] money = Enumerable.Range(0, 40).Select(i => new GameObject("Coin", typeof(DeleteSomeMoney))).ToArray();
        Game.Frames(1);
        // Forty new coins with DeleteSomeMoney: after one frame some but not all remain.
        Assert.InRange(money.Count(coin => coin), 1, 39);
    }

    [Fact]
    public void RainStopsUnderARoof()
    {
        Game.Load(1);
        Game.Frames(1);
        var rain = GameObject.Find("Rain");
        var particles = rain.GetComponent<ParticleSystem>();
        Assert.True(particles.isPlaying && rain.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0.55f, rain.GetComponent<RainMaker>().ambiance.volume);
        var roof = new GameObject("Roof", typeof(BoxCollider));
        roof.transform.position = rain.transform.position + new Vector3(0, 10, 0);
        // A 20×1×20 box 10 above the rain covers it.
        roof.GetComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        particles.Emit(10);
        Game.Frames(1);
        Assert.False(particles.isPlaying);
        // Stopping also clears the 10 particles just emitted, and the ambience drops from 0.55 to
        // 0.3.
        Assert.Equal(0, particles.particleCount);
        Assert.Equal(0.3f, rain.GetComponent<RainMaker>().ambiance.volume);
    }

    [Fact]
    public void WindowShattersWhenThePlayerRunsThrough()
    {
        Game.Load(1);
        Game.Frames(1);
        Game.Enter("Player", "Window");
        var window = GameObject.Find("Window").GetComponent<WindowBreak>();
        Assert.Equal(500, window.ps.particleCount);
        Assert.Contains(window.sfx.clip, window.cl);
        Assert.True(window.sfx.isPlaying);
        Assert.InRange(window.sfx.pitch, 0.75f, 1.25f);
        // 500 particles burst, one of the clips plays at a pitch within 0.25 of 1, and the pane's
        // renderer is hidden.
        Assert.False(window.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void CarDrivesAlongItsOwnRightWithItsEngineSound()
    {
        Game.Load(1);
        Game.Frames(1);
        GameObject car = GameObject.Find("Car");
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        Vector3 start = car.transform.position;
        Game.Frames(1);
        // Yawed 90 degrees, the car's right is world −z, so one frame moves it carSpeed·0.02 along
        // −z.
        Assert.Equal(start + car.transform.right * car.GetComponent<CarMovement>().carSpeed * 0.02f, car.transform.position);
        var engine = car.GetComponent<AudioSource>();
        Assert.Equal("CarEngine", engine.clip.name);
        Assert.True(engine.loop && engine.isPlaying);
        // Fully 3D sound, with spatialBlend 1 and a Doppler level of 4.
        Assert.True(engine.spatialBlend == 1 && engine.dopplerLevel == 4);
    }
}
