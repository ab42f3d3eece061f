using UnityEngine;

public class AlignPlungerWithVelocity : MonoBehaviour
{
    Rigidbody RB;
    // Start is called before the first frame update
    void Start()
    {
        RB = GetComponent<Rigidbody>();
        Destroy(gameObject, 5);
    }

    // Update is called once per frame
    void Update()
    {
        // Assigning forward from a zero vector has no direction, so the plunger keeps its last
        // orientation once stopped.
        if(RB.velocity != Vector3.zero)
        {
            transform.forward = RB.velocity;
            // The plunger model's long axis is local Y, so it is tipped 90 degrees to point along
            // the flight path.
            transform.Rotate(new Vector3(90, 0, 0));
        }
    }
}
