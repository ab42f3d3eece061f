/*
 * When nothing is overhead, rain particles and louder ambience are turned on. When an upward ray
 * from near this object hits a collider, they are stopped and the volume is lowered.
 */
using UnityEngine;

public class RainMaker : MonoBehaviour
{
    public AudioSource ambiance;
    private void Awake()
    {
        gameObject.GetComponent<ParticleSystem>().Clear();
        gameObject.GetComponent<ParticleSystem>().Stop();
        ambiance.Play();
    }
    void Update()
    {
        RaycastHit hit;
        // The ray starts 2 units above this object (minus 2 × down), 1 unit to the right and 3
        // units forward.
        if (Physics.Raycast(transform.position - 2 * Vector3.down + Vector3.right + Vector3.forward * 3, Vector3.up, out hit))
        {
            ambiance.volume = .3f;
            gameObject.GetComponent<ParticleSystem>().Clear();
            gameObject.GetComponent<ParticleSystem>().Stop();
        }
        else
        {
            ambiance.volume = .55f;
            gameObject.GetComponent<ParticleSystem>().Play();
            ambiance.UnPause();
            
        }
    }
        
    
}
