/*
 * Checks the runner scene, build index 1, through Game's helpers. Each test reloads the scene,
 * steps 0.02 s frames, sets axes, keys and the controller's grounded flag by hand, and raises
 * trigger contacts. It then asserts on the player's state string, positions, components and the
 * printed audio. Game.Load resets keys, axes, time scale and the random seed, so a test doesn't
 * inherit them from the one before. Within a test, the order of frames and flag changes decides
 * which state the player is in.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunnerTests
{
    /// <summary>
    /// Looked up on each use, since a restart replaces the Player object and a kept reference would
    /// point at the destroyed one.
    /// </summary>
    static CharacterController Controller => Game.Player.GetComponent<CharacterController>();

    [Fact]
    public void PlayerFallsUntilGroundedThenRunsStrafesAndSpeedsUp()
    {
        Game.Load(1);
        Game.Frames(3);
        PlayerMovement movement = Game.Movement;
        Assert.Equal("falling", movement.gameState);
        Assert.True(Game.Player.transform.position.y < 1);
        // Grounding is forced by the test, and the state switches from falling to running on the
        // next frame.
        Controller.isGrounded = true;
        Game.Frames(1);
        Assert.Equal("running", movement.gameState);
        Vector3 start = Game.Player.transform.position;
        // Read before the frame so the step can be checked against the speed in use, and the new
        // values against these.
        float speed = movement.runningSpeed, jumpForce = movement.jumpForce;
        Input.SetAxis("Horizontal", 1);
        Game.Frames(1);
        Vector3 step = Game.Player.transform.position - start;
        // One 0.02 s frame at Horizontal 1 moves x by strafeSpeed·0.02 and z by runningSpeed·0.02,
        // with no vertical change while grounded.
        Assert.Equal(new Vector3(movement.strafeSpeed * 0.02f, 0, speed * 0.02f), step);
        // Each frame runningSpeed grows by speedIncrease·0.02 while jumpForce falls by half as
        // much; for example, speedIncrease 1 gives +0.02 and −0.01.
        Assert.Equal(speed + movement.speedIncrease * 0.02f, movement.runningSpeed, 5);
        Assert.Equal(jumpForce - movement.speedIncrease * 0.01f, movement.jumpForce, 5);
    }

    [Fact]
    public void MouseTurnsTheCameraWithin60DegreesAndItFollowsTheHead()
    {
        Game.Load(1);
        Game.Frames(5);
        Transform camera = Game.Movement.cameraTransform;
        Input.SetAxis("Mouse X", 20);
        Input.SetAxis("Mouse Y", -20);
        // Axis 20 turns 20 degrees a frame, as the single −20 frame below shows by taking y from
        // 80 to 60. Six frames would therefore be 120, and the asserted 80 means both angles stop
        // at a limit. Pitch rises with negative Mouse Y.
        Game.Frames(6);
        Assert.Equal(80, camera.eulerAngles.y, 2);
        Assert.Equal(80, camera.eulerAngles.x, 2);
        Input.SetAxis("Mouse X", -20);
        Input.SetAxis("Mouse Y", 0);
        Game.Frames(1);
        Assert.Equal(60, camera.eulerAngles.y, 2);
        // The camera is placed 0.5 ahead of the head on z, compared as an exact vector.
        Assert.Equal(Game.Movement.headTrans.position + new Vector3(0, 0, 0.5f), camera.position);
    }

    [Fact]
    public void JumpPadLaunchesThePlayerAndCyclesTheBuildings()
    {
        Game.Load(1);
        Game.Frames(1);
        var generator = Game.Find<SceneGeneration>("Scene Generator");
        // The field is private, so it is read by reflection; the same array is read again after
        // the jump to see the new layout.
        GameObject[] buildings = Game.Get<GameObject[]>(generator, "buildings");
        GameObject oldest = buildings[0];
        // i = −1, 0, 1 gives (0, 5, −50), (0, 0, 0) and (0, −5, 50): each building sits 5 lower
        // and 50 further than the one before.
        for (int i = -1; i < 2; i++) Assert.Equal(new Vector3(0, i * -5, i * 50), buildings[i + 1].transform.position);
        Controller.isGrounded = true;
        Game.Frames(1);
        Controller.isGrounded = false;
        Game.Enter("Player", "Jump Pad");
        Game.Frames(1);
        Assert.Equal("jumping", Game.Movement.gameState);
        // After the launch frame, vertical velocity matches jumpForce to one decimal.
        Assert.Equal(Game.Movement.jumpForce, Controller.velocity.y, 1);
        // The launch destroys the oldest building and places a new one at (0, −10, 100),
        // continuing the 5 down and 50 on spacing; it is read at index 2, so the others moved down
        // one slot.
        Assert.False(oldest);
        Assert.Equal(new Vector3(0, -10, 100), buildings[2].transform.position);
    }

    [Fact]
    public void PlungerFiresOnlyAtABuildingInReach()
    {
        Game.Jump();
        Transform camera = Game.Movement.cameraTransform;
        // Net pitch is now 20 degrees up, aimed away from the buildings, so the press below leaves
        // the state at jumping and spawns no plunger.
        camera.Rotate(-40, 0, 0);
        Input.SetKey(KeyCode.Mouse0, true);
        Game.Frames(1);
        Assert.Equal("jumping", Game.Movement.gameState);
        Assert.False(GameObject.Find("Plunger(Clone)"));
        Input.SetKey(KeyCode.Mouse0, false);
        Game.Frames(1);

        camera.Rotate(40, 0, 0);
        // The test casts the same ray as the aim, limited to 100 units and the buildingCollider
        // layer, to learn where the plunger must land.
        Physics.Raycast(new Ray(camera.position, camera.forward), out RaycastHit hit, 100, LayerMask.GetMask("buildingCollider"));
        Vector3 from = Game.Player.transform.position;
        Input.SetKey(KeyCode.Mouse0, true);
        Game.Frames(1);
        Assert.Equal("waiting for plunger", Game.Movement.gameState);
        GameObject plunger = GameObject.Find("Plunger(Clone)");
        float t = Game.Movement.timePlungerInAir;
        // Velocity to reach hit.point in t seconds under −9.81 gravity: z is the distance over t,
        // and y solves dy = vy·t − 4.905·t², so vy = (dy + 4.905·t²)/t, written here with both
        // signs flipped. For example, t = 1 and dy = −5 give vy = −0.095. x is expected to be 0.
        var expected = new Vector3(0, (0.5f * -9.81f * t * t - (hit.point.y - from.y)) / -t, (hit.point.z - from.z) / t);
        Assert.Equal(expected, plunger.GetComponent<Rigidbody>().velocity);
        // The rope spawned with the plunger holds the plunger's transform as its target.
        Assert.Equal(plunger.transform, Game.Find<Rope>("Rope(Clone)").plungerTransform);
    }

    [Fact]
    public void PlungerFliesAlongItsVelocityTheRopeSpansToItAndAMissLandsRunning()
    {
        GameObject plunger = Game.FirePlunger();
        Game.Frames(1);
        Vector3 velocity = plunger.GetComponent<Rigidbody>().velocity;
        // The plunger's local up axis is turned along its flight direction.
        Assert.Equal(velocity.normalized, plunger.transform.rotation * Vector3.up);
        Transform rope = GameObject.Find("Rope(Clone)").transform, player = Game.Player.transform;
        // The rope's ends are 3 behind the plunger on z and a point 0.7 below and 0.5 ahead of the
        // player. The rope sits at their midpoint with its up axis toward the far end, and its y
        // scale is half the plunger to player distance less 0.5.
        Vector3 end = plunger.transform.position - new Vector3(0, 0, 3), start = player.position + new Vector3(0, -0.7f, 0.5f);
        Assert.Equal((end - start) / 2 + start, rope.position);
        Assert.Equal((end - rope.position).normalized, rope.rotation * Vector3.up);
        Assert.Equal((plunger.transform.position - player.position).magnitude / 2 - 0.5f, rope.localScale.y, 4);
        // After 151 more frames, about 3 s, the rope is gone but the plunger remains; 100 frames,
        // 2 s, later the plunger is gone too.
        Game.Frames(151);
        Assert.False(rope);
        Assert.True(plunger);
        Game.Frames(100);
        Assert.False(plunger);
        // After a miss the player stays airborne until grounding is set, then runs again.
        Controller.isGrounded = true;
        Game.Frames(1);
        Assert.Equal("running", Game.Movement.gameState);
    }

    [Fact]
    public void PlungerOnTheWallSwingsThePlayerUntilTheMouseIsReleased()
    {
        GameObject plunger = Game.FirePlunger();
        Game.Frames(1);
        // Captures what is printed while the plunger touches the wall and one frame runs; it
        // begins with the plop clip.
        string log = Game.Output(() => { Game.Enter("Plunger(Clone)", "Obstacle"); Game.Frames(1); });
        var body = plunger.GetComponent<Rigidbody>();
        Assert.True(body.velocity == Vector3.zero && !body.useGravity);
        // Euler(90, 0, 0) turns forward into (0, −1, 0), so the plunger points straight down.
        Assert.Equal(Quaternion.Euler(90, 0, 0) * Vector3.forward, plunger.transform.forward);
        Assert.StartsWith("play plop", log);
        Assert.Equal("swinging", Game.Movement.gameState);
        Vector3 wall = GameObject.Find("Obstacle").transform.position;
        // The hinge anchor is the offset from the player to a point 10 in front of the obstacle on
        // −z; for example, a wall at z 60 and a player at z 40 give anchor z 10.
        Assert.Equal(wall + Vector3.back * 10 - Game.Player.transform.position, Game.Player.GetComponent<HingeJoint>().anchor);
        Assert.False(Controller.enabled);
        // While swinging, the controller is off and a Rigidbody carries the player; its velocity
        // is kept to check the hand-over.
        Vector3 swing = Game.Player.GetComponent<Rigidbody>().velocity;

        Input.SetKey(KeyCode.Mouse0, false);
        Game.Frames(2);
        Assert.Equal("falling", Game.Movement.gameState);
        Assert.True(Controller.enabled);
        Assert.False(Game.Player.GetComponent<Rigidbody>() || Game.Player.GetComponent<HingeJoint>());
        // After release the controller resumes with the swing velocity plus one frame of gravity,
        // which with −9.81 adds −0.1962 on y.
        Assert.Equal(swing + Physics.gravity * 0.02f, Controller.velocity);
    }

    [Fact]
    public void ObstacleKillsThePlayerAndFadesInTheDeathScreen()
    {
        Game.Load(1);
        Game.Frames(1);
        Controller.isGrounded = true;
        Game.Frames(1);
        string log = Game.Output(() => { Game.Enter("Player", "Obstacle"); Game.Frames(1); });
        PlayerMovement movement = Game.Movement;
        Assert.True(movement.runningSpeed == 0 && movement.LookSensitivity == 0 && movement.speedIncrease == 0);
        Assert.False(Game.Player.GetComponent<Animator>().enabled || Controller.enabled || movement.playFootSteps);
        Assert.StartsWith("play hit", log);
        Text text = GameObject.Find("Text").GetComponent<Text>();
        // The death text fades in by 0.2 alpha a frame: 0.2 after the hit frame, 0.4 after the
        // next, with the image matching.
        Assert.Equal(0.2f, text.color.a, 4);
        // Frames keep running, but no step sound plays once footsteps are off.
        Assert.DoesNotContain("play step", Game.Output(() => Game.Frames(1)));
        Assert.Equal(0.4f, text.color.a, 4);
        Assert.Equal(0.4f, GameObject.Find("Image").GetComponent<Image>().color.a, 4);

        Game.FirePlunger();
        Game.Enter("Plunger(Clone)", "Obstacle");
        Game.Enter("Player", "Obstacle");
        // A death while a plunger is stuck to the obstacle, with no frame between the contacts,
        // leaves the player's Rigidbody with gravity off.
        Assert.False(Game.Player.GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void RestartReloadsTheGameAndEscapeGoesToTheTitle()
    {
        Game.Load(1);
        Game.Frames(1);
        GameObject first = Game.Player;
        // The diamond raises the score, so a later Score: 0 shows the restart reset it.
        Game.Enter("Player", "Diamond");
        Input.SetKey(KeyCode.R, true);
        Game.Frames(2);
        Input.SetKey(KeyCode.R, false);
        // After the two frames with R held, the first player is destroyed and Game.Movement finds
        // the new one.
        Assert.False(first);
        Assert.Equal("Score: 0", Game.Movement.scoreText.text);
        Assert.Equal("falling", Game.Movement.gameState);
        Input.SetKey(KeyCode.Escape, true);
        Game.Frames(1);
        Assert.True(GameObject.Find("Menu") && !Game.Player);
    }

    [Fact]
    public void SlowTimeDrainsPowerInRealTimeAndRegeneratesIt()
    {
        Game.Load(1);
        Game.Frames(1);
        TimeSlow slow = Game.Player.GetComponent<TimeSlow>();
        Input.SetButton("Fire2", true);
        Game.Frames(2);
        float power = slow.timeSlowPower;
        Game.Frames(1);
        // Over one frame, power falls by 0.02·timeSlowDrain, the unscaled frame time rather than
        // 0.02·0.7.
        Assert.Equal(power - 0.02f * slow.timeSlowDrain, slow.timeSlowPower, 4);
        // While slowing, the scale is 0.7 and the fixed step is 0.02·0.7 = 0.014.
        Assert.True(Time.timeScale == 0.7f && Time.fixedDeltaTime == 0.02f * 0.7f);
        Assert.Equal(slow.timeSlowPower, Game.Find<Slider>("Time Bar").value);
        slow.timeSlowPower = 10;
        Game.Frames(1);
        Assert.Equal(0.7f, Time.timeScale);

        Input.SetButton("Fire2", false);
        Game.Frames(1);
        Assert.Equal(1, Time.timeScale);
        slow.timeSlowPower = 99.99f;
        Game.Frames(1);
        // Regeneration stops at 100: from 99.99, one frame gives exactly 100.
        Assert.Equal(100, slow.timeSlowPower);
        slow.timeSlowPower = 20;
        Input.SetButton("Fire2", true);
        Game.Frames(1);
        // Pressing again at power 20 leaves the scale at 1, whereas power 10 while already slowing
        // kept it at 0.7.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AnimatorFollowsTheMouseAndFootstepsFollowTheRun()
    {
        Game.Load(1);
        Animator animator = Game.Player.GetComponent<Animator>();
        Game.Frames(26);
        // isRunning follows the mouse button: true after 26 frames, false while Mouse0 is held,
        // still false 20 frames after release, and true by 28.
        Assert.True(animator.GetBool("isRunning"));
        Input.SetKey(KeyCode.Mouse0, true);
        Game.Frames(30);
        Assert.False(animator.GetBool("isRunning"));
        Input.SetKey(KeyCode.Mouse0, false);
        Game.Frames(20);
        Assert.False(animator.GetBool("isRunning"));
        Game.Frames(8);
        Assert.True(animator.GetBool("isRunning"));

        Controller.isGrounded = true;
        // Grounded, 27 frames (0.54 s) print exactly two step sounds.
        Assert.Equal(2, Game.Output(() => Game.Frames(27)).Split("play step").Length - 1);
        Game.Movement.playFootSteps = false;
        Assert.DoesNotContain("play step", Game.Output(() => Game.Frames(30)));
    }
}
