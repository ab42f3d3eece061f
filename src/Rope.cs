/*
 * Each frame, a rope object is stretched between a point below and ahead of the player and a point
 * 3 units behind the plunger. The rope is destroyed after 3 seconds.
 */
using UnityEngine;

public class Rope : MonoBehaviour
{
    Transform playerTransform;
    public Transform plungerTransform;
    Material ropeMat;
    // Start is called before the first frame update
    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        ropeMat = gameObject.GetComponent<Renderer>().sharedMaterial;
        Destroy(gameObject, 3);
    }

    // Update is called once per frame
    void Update()
    {
        // The position is the midpoint of the two ends. The 90-degree X turn points the mesh's Y
        // axis along the LookAt direction, and the Y scale is half the player-to-plunger distance
        // minus 0.5.
        transform.position = (plungerTransform.position - new Vector3(0, 0, 3) - (playerTransform.position + new Vector3(0, -.7f, .5f))) / 2 + playerTransform.position + new Vector3(0, -.7f, .5f);
        transform.LookAt(plungerTransform.position - new Vector3(0, 0, 3));
        transform.Rotate(new Vector3(90, 0, 0));
        transform.localScale = new Vector3(.1f, (plungerTransform.position - playerTransform.position).magnitude / 2 - .5f, .1f);
    }
}
