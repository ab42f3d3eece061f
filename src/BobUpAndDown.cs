/*
 * Bobs a pickup up and down around its spawn position on a sine wave, and removes the pickup when
 * the player's collider enters its trigger.
 */
using UnityEngine;

public class BobUpAndDown : MonoBehaviour
{
    private Vector3 startPos;
    private Transform trans;

    public float bobbingSpeed = 1.0f;

    private float startTime;

    void Start()
    {
        // A random phase of 0 to 10 radians keeps neighbouring pickups from bobbing in step.
        startTime = Random.Range(0.0f, 10.0f);
        startPos = transform.position;
        trans = transform;
    }

    // Update is called once per frame
    void Update()
    {
        trans.position =  startPos + Mathf.Sin(Time.time * bobbingSpeed + startTime) * (Vector3.up * 0.3f);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            Destroy(this.gameObject);
        }
    }
}
