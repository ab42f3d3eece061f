/*
 * When the player touches this trigger, the player's movement, look and animation are frozen, the
 * death screen fades in and a hit sound plays. When a plunger touches it, the plunger is pinned
 * and the player starts swinging from a point 10 units behind this object. Pressing Escape loads
 * scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


[RequireComponent(typeof(AudioSource))]
public class ObstacleRestartGame : MonoBehaviour {
    public AudioClip plop;
    public GameObject deathUI;
    public AudioClip splatClip;
	private void Awake()
	{
        
        deathUI = GameObject.FindGameObjectWithTag("deathUI");
        splatClip = Resources.Load("hit") as AudioClip;
    }

	void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
    }

    private void OnTriggerEnter(Collider c)
    {
        // The player is looked up before the tag checks because both branches use it.
        GameObject Player = GameObject.FindGameObjectWithTag("Player");
        if (c.gameObject.tag == "Player" )
        {
            Time.fixedDeltaTime = 0;
            deathUI.GetComponent<deathUIBehav>().startFadeIn();

            Player.GetComponent<PlayerMovement>().runningSpeed = 0;
            Player.GetComponent<PlayerMovement>().LookSensitivity = 0;
            Player.GetComponent<PlayerMovement>().speedIncrease = 0;
            Player.GetComponent<Animator>().enabled = false;
            Player.GetComponent<PlayerMovement>().playFootSteps = false;

            // A swinging player has a rigidbody, added by startSwinging, so only its gravity is
            // turned off. Otherwise the player moves through its CharacterController, which is
            // disabled instead.
            if(Player.GetComponent<Rigidbody>())
            {
                Player.GetComponent<Rigidbody>().useGravity = false;
            }
            else
            {
                Player.GetComponent<CharacterController>().enabled = false;
            }
            AudioSource.PlayClipAtPoint(splatClip, GameObject.FindGameObjectWithTag("Player").transform.position);
        }

        if (c.gameObject.tag == "plunger")
        {
            Rigidbody RB = c.gameObject.GetComponent<Rigidbody>();
            RB.useGravity = false;
            RB.velocity = Vector3.zero;
            // Resetting the rotation and then tipping 90 degrees on X gives the stuck plunger the
            // same fixed orientation every time, whatever its flight direction was.
            RB.gameObject.transform.rotation = Quaternion.identity;
            RB.gameObject.transform.Rotate(90, 0, 0);
            Player.GetComponent<PlayerMovement>().startSwinging(transform.position + (Vector3.back * 10)); // vector 3 is the position of the wall
            AudioSource.PlayClipAtPoint(plop, GameObject.FindGameObjectWithTag("Player").transform.position);
        }
    }
}
