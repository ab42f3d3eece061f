/*
 * Checks the wheel controller alone in an empty scene, stepping Engine.Frame directly in 0.02 s
 * frames. Holding the up arrow gives the Rigidbody negative x spin and raises the material's
 * _MotionAmount toward 0.25. The down arrow reverses both, ending at −0.25.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WheelTests
{
    [Fact]
    public void ArrowKeysSpinTheWheelAndDriveTheMotionAmount()
    {
        Game.Load(-1); // no scene has that index: an empty one, where the wheel stands alone
        var wheel = new GameObject("Wheel", typeof(Rigidbody), typeof(ExampleWheelController));
        var renderer = new GameObject("Motion Vectors", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        renderer.material = new Material();
        var controller = wheel.GetComponent<ExampleWheelController>();
        // The large acceleration lets the amount reach 0.25 within eleven frames.
        controller.acceleration = 1000;
        controller.motionVectorRenderer = renderer;
        int amount = Shader.PropertyToID("_MotionAmount");

        Input.SetKey(KeyCode.UpArrow, true);
        Engine.Frame(0.02f);
        Assert.True(wheel.GetComponent<Rigidbody>().angularVelocity.x < 0);
        // One frame puts the amount above 0 but below 0.25.
        Assert.InRange(renderer.material.GetFloat(amount), 0.01f, 0.249f);
        for (int i = 0; i < 10; i++) Engine.Frame(0.02f);
        Assert.Equal(0.25f, renderer.material.GetFloat(amount));

        Input.SetKey(KeyCode.UpArrow, false);
        Input.SetKey(KeyCode.DownArrow, true);
        for (int i = 0; i < 20; i++) Engine.Frame(0.02f);
        Input.SetKey(KeyCode.DownArrow, false);
        Assert.True(wheel.GetComponent<Rigidbody>().angularVelocity.x > 0);
        Assert.Equal(-0.25f, renderer.material.GetFloat(amount));
    }
}
