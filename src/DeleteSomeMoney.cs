using UnityEngine;

public class DeleteSomeMoney : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Roughly half of the money pickups are removed at spawn.
        if(Random.Range(0f, 1f) > 0.5)
        {
            Destroy(this.gameObject);
        }
    }
}
