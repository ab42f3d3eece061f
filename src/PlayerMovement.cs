/*
 * A string state machine moves the player through a CharacterController. The player starts
 * "falling", lands into "running" and jumps when PlayerJump sets the flag. In "jumping", a click
 * fires a plunger at a building. "waiting for plunger" falls until an obstacle calls
 * startSwinging. In "swinging", an added Rigidbody and HingeJoint take over until release. Speed
 * ramps up every frame, and pickups add score.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class PlayerMovement : MonoBehaviour
{
    // Start is called before the first frame update

    // the number of seconds it takes for the plunger to reach its destination
    public float timePlungerInAir = .5f;

    public GameObject plunger, rope;

    /// <summary>
    /// ObstacleRestartGame zeroes runningSpeed, LookSensitivity and speedIncrease on death, which
    /// stops forward motion, camera look and the speed ramp.
    /// </summary>
    public float runningSpeed = 3f, jumpForce = 100f, LookSensitivity = 50f, strafeSpeed = 5f, speedIncrease = .3f;


    private Transform playerTransform;
    private CharacterController cc;
    private Vector3 movement;
    private bool jump;

    public Transform cameraTransform;
    private bool canShootPlunger;

    public Text scoreText;
    private int score;
    public GameObject armature;

    private AudioClip ding;

    public bool playFootSteps = true;

    public Transform headTrans;
    public Animator anim;

    /// <summary>
    /// This holds the anchor's Z. The swing ends once the player is more than 3 units past it, and
    /// startSwinging overwrites it with the real grapple point.
    /// </summary>
    private Vector3 currentPlungerLocation;
    public String gameState; // "running", "jumping", "swinging", "firing", "falling", "waiting for plunger"
    private Vector3 grappleLocation;
    void Start()
    {
        currentPlungerLocation = new Vector3(0, 0, 100);
        gameState = "falling";
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        movement = new Vector3(0, 0, runningSpeed);
        playerTransform = this.transform;
        cc = GetComponent<CharacterController>();
        ding = Resources.Load("ding") as AudioClip;
    }

	private void LateUpdate()
	{
        // Runs after animation each frame, so the camera sits half a unit ahead of the animated
        // head.
        cameraTransform.position = headTrans.position + new Vector3(0,0,.5f);
    }

    void setRunning()
    {
        anim.SetBool("isRunning", true);
    }
    void setSwingingAnim()
    {
        anim.SetBool("isRunning", false);
    }

    // Update is called once per frame
    void Update()
    {
        
        // One delayed call is queued every frame, so the animator flag follows whichever call
        // lands last: the swing pose about 0.1 s into holding the mouse off the ground, and
        // running 0.5 s after that stops.
        if (Input.GetKey(KeyCode.Mouse0) && gameState != "running")
        {
            Invoke("setSwingingAnim", .1f);
        }
        else
        {
            Invoke("setRunning", .5f);
        }
        playerMouseMovementAndCameraFollow();
        if (gameState == "falling")
        {
            // Gravity accumulates into movement. With default gravity at 60 fps, the fall speed
            // grows by about 0.16 per frame.
            movement = movement + Physics.gravity * Time.deltaTime;
            if (cc && cc.isGrounded)
            {
                gameState = "running";
                footsteps();
            }

            cc.Move(movement * Time.deltaTime);
        }
        else if (gameState == "running")
        {
            // Vertical speed is cleared so that fall speed doesn't carry into the run, and Z is
            // reread so the speed ramp takes effect.
            movement.y = 0;
            movement.z = runningSpeed;
            playerTransform.rotation = Quaternion.identity;
            movement.x = Input.GetAxisRaw("Horizontal") * strafeSpeed;
            canShootPlunger = true;
            if (jump == true) // player recieved jump command
            {
                movement.x = 0; // don't want the player moving side to side in the air
                // Because y was just set to 0, the jump's upward speed equals jumpForce, which
                // shrinks over time.
                movement.y = movement.y + jumpForce;
                jump = false;
                gameState = "jumping";
                canShootPlunger = false;
            }
            cc.Move(movement * Time.deltaTime);
        }
        else if (gameState == "jumping")
        {

            Invoke("setSwinging", .4f);
            if (cc.isGrounded)
            {
                gameState = "running";
                footsteps();
            }
            movement = movement + Physics.gravity * Time.deltaTime;
            




            // Only a ray that hits the buildingCollider layer within 100 units spawns a plunger
            // and a rope. A miss restores canShootPlunger so the player can try again in the same
            // jump.
            if (Input.GetKeyDown(KeyCode.Mouse0) && canShootPlunger)
            {
                canShootPlunger = false;
                RaycastHit hit;
                Ray ray = cameraTransform.gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                int layerMask = LayerMask.GetMask("buildingCollider");
                if (Physics.Raycast(ray, out hit, 100f, layerMask))
                {
                    GameObject thisPlunger = Instantiate(plunger, playerTransform.position+Vector3.one, Quaternion.identity);
                    thisPlunger.transform.Rotate(new Vector3(90, 0, 0));
                    thisPlunger.GetComponent<Rigidbody>().velocity = findVelocityOfPlunger(hit.point);
                    GameObject Rope = Instantiate(rope);
                    Rope.GetComponent<Rope>().plungerTransform = thisPlunger.transform;

                    gameState = "waiting for plunger";
                }
                else
                {
                    canShootPlunger = true;
                }
            }
            cc.Move(movement * Time.deltaTime);
        }
        else if(gameState == "waiting for plunger"){
            if (cc.isGrounded)
            {
                gameState = "running";
                footsteps();
            }
    		movement = movement + Physics.gravity * Time.deltaTime;
    		cc.Move(movement * Time.deltaTime);
    	}
    	else if (gameState == "swinging")
    	{
            // Releasing the mouse or passing the anchor hands control back to the controller. The
            // rigidbody's last velocity becomes the starting movement, and the joint and body are
            // removed.
            if (!Input.GetKey(KeyCode.Mouse0) || currentPlungerLocation.z + 3 < playerTransform.position.z)
            {
                currentPlungerLocation += new Vector3(0, 0, 100);
                gameState = "falling";
                cc.enabled = true;
                movement = GetComponent<Rigidbody>().velocity;
                Destroy(GetComponent<HingeJoint>());
                Destroy(GetComponent<Rigidbody>());
            }
    	}

        // Below 15, speed grows by speedIncrease per second and jumpForce drops by half that. With
        // the defaults of 3, 0.3 and 100, speed reaches 15 after 40 s, when jumpForce is 94.
        if (runningSpeed < 15)
        {
            runningSpeed += Time.deltaTime * speedIncrease;
            jumpForce -= Time.deltaTime * speedIncrease * .5f;
        }
    }

    /// <summary>
    /// This only sets a flag. The running state applies the jump on its next frame, so a call made
    /// in any other state waits until the player is running.
    /// </summary>
    public void PlayerJump()
    {
        jump = true;
    }

    void setSwinging()
    {
        canShootPlunger = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Diamonds add 30 points, money 10 and bags of cash 50. Each one refreshes the score label
        // and plays the ding at the player.
        if (other.tag == "diamond")
        {
            Destroy(other);
            score = score + 30;
            scoreText.text = "Score: " + score;
            AudioSource.PlayClipAtPoint(ding, GameObject.FindGameObjectWithTag("Player").transform.position);
        }
        else if (other.tag == "money")
        {
            score = score + 10;
            Destroy(other);
            scoreText.text = "Score: " + score;
            AudioSource.PlayClipAtPoint(ding, GameObject.FindGameObjectWithTag("Player").transform.position);

        }
        else if (other.tag == "bags of cash")
        {
            score = score + 50;
            Destroy(other);
            scoreText.text = "Score: " + score;
            AudioSource.PlayClipAtPoint(ding, GameObject.FindGameObjectWithTag("Player").transform.position);
        }
    }


    private void playerMouseMovementAndCameraFollow()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(1);
        }

        if (Time.frameCount > 5)
        {
            //alows you to look around only within a window 60 degrees left and right and up and down
            float XAxis = Input.GetAxis("Mouse X");
            float YAxis = Input.GetAxis("Mouse Y") * -1;
            float currentVerticleCamAngle = cameraTransform.eulerAngles.x;
            float currentHorizontalCamAngle = cameraTransform.eulerAngles.y;
            // Euler angles come back in the range 0 to 360. Between 60 and 150 only negative input
            // is kept, and between 150 and 300 only positive input, so each axis turns back inside
            // about ±60 degrees.
            if (currentHorizontalCamAngle > 60 && currentHorizontalCamAngle < 150)
            {
                XAxis = Mathf.Clamp(XAxis, -100, 0);
            }
            else if (currentHorizontalCamAngle < 300 && currentHorizontalCamAngle > 150)
            {
                XAxis = Mathf.Clamp(XAxis, 0, 100);
            }
            if (currentVerticleCamAngle > 60 && currentVerticleCamAngle < 150)
            {
                YAxis = Mathf.Clamp(YAxis, -100, 0);
            }
            else if (currentVerticleCamAngle < 300 && currentVerticleCamAngle > 150)
            {
                YAxis = Mathf.Clamp(YAxis, 0, 100);
            }


            Vector2 mouseInput = new Vector2(YAxis, XAxis) * Time.deltaTime * LookSensitivity;

            cameraTransform.Rotate(mouseInput.x, 0, 0);
            cameraTransform.Rotate(0, mouseInput.y, 0, Space.World);
        }
    }

    //The raycast that gets the position of plunger will return the hit position, which is passed into this function
    //This determines the start velocity of the plunger such that it reaches the position in the desired time
    //When adjusting the movement of the plunger, change the times parameter, which will change the velocity.
    private Vector3 findVelocityOfPlunger(Vector3 positionClicked)
    {
        positionClicked = positionClicked + Vector3.right*1.0f;


        // formula is
        // x = x_0 + V*t + (1/2)at^2
        // solve for V
        // these are all vectors

        Vector3 velocity = new Vector3();
        // Z and Y are solved separately. Z moves linearly, so vz = d/t. Y follows d = vy·t + ½gt²,
        // so vy = (d − ½gt²)/t. For a target 10 up and 20 ahead, with t = 0.5 and g = −9.81, this
        // gives vz = 40 and vy ≈ 22.45.
        float distToCoverZ = positionClicked.z - playerTransform.position.z;
        float distToCoverY = positionClicked.y - playerTransform.position.y;
        velocity.z = distToCoverZ / timePlungerInAir;
        velocity.y = ((.5f * Physics.gravity.y * timePlungerInAir * timePlungerInAir) - distToCoverY) / (-timePlungerInAir);
        velocity.x = 0;
        return velocity;
    }

    public void startSwinging(Vector3 hitPosition)
    {
        grappleLocation = hitPosition;
        gameState = "swinging";
        currentPlungerLocation = grappleLocation;
        // Velocity is read from the controller before it is disabled, and the new rigidbody starts
        // with it.
        Vector3 velocity = playerTransform.InverseTransformDirection(cc.velocity);
        cc.enabled = false;
        Rigidbody newRB = gameObject.AddComponent<Rigidbody>();
        HingeJoint hj = gameObject.AddComponent<HingeJoint>();
        // HingeJoint anchors are given in the body's local space, so the world grapple point is
        // converted.
        hj.anchor = playerTransform.InverseTransformPoint(grappleLocation);
        newRB.velocity = velocity;
    }


    public void footsteps()
    { 
        // The loop reschedules itself every half second and stops once the state leaves running or
        // footsteps are turned off. Landing restarts it.
        if (gameState == "running" && playFootSteps)
        {
            int index = UnityEngine.Random.Range(0, cl.Length);
            AudioSource.PlayClipAtPoint(cl[index], cameraTransform.position, .75f);
            Invoke("footsteps", .5f);
        }
    }

    // Variables for audio
    public AudioClip[] cl;
}
