using UnityEngine;

public class CarMovement : MonoBehaviour
{
    public float carSpeed = 10f;
    private AudioSource carAudio;

    // Start is called before the first frame update
    void Start()
    {
        // The component is added at runtime, so the prefab must not already carry an AudioSource
        // or a second one is created.
        gameObject.AddComponent<AudioSource>();
        carAudio = gameObject.GetComponent<AudioSource>();
        carAudio.clip = Resources.Load("CarEngine") as AudioClip;
        carAudio.loop = true;
        // Full 3D blend with a strong doppler makes the engine pitch shift audibly as the car
        // passes.
        carAudio.spatialBlend = 1.0f;
        carAudio.minDistance = 7f;
        carAudio.maxDistance = 35f;
        carAudio.dopplerLevel = 4f;
        carAudio.Play();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime * carSpeed);
    }
}
