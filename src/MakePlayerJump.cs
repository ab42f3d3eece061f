using UnityEngine;

public class MakePlayerJump : MonoBehaviour
{
    GameObject player;
    // Start is called before the first frame update
    SceneGeneration generator;
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        // Needs an object tagged "scene generator" with SceneGeneration in the scene at start.
        generator = GameObject.FindWithTag("scene generator").GetComponent<SceneGeneration>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Each jump trigger both launches the player and advances the building row by one.
            other.gameObject.GetComponent<PlayerMovement>().PlayerJump();

            //push scene generator back
            generator.CycleBuildings();
        }
    }
}
