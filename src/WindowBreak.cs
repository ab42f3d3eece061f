using UnityEngine;

public class WindowBreak : MonoBehaviour
{
    public ParticleSystem ps;
    public AudioClip[] cl;
    public AudioSource sfx;

	private void OnTriggerEnter(Collider c)
	{
        if (c.gameObject.tag == "Player")
        {
            // Emits 500 shards, plays a random clip with a random pitch, hides the glass and
            // turns its trigger off, so it breaks once.
            ps.Emit(500);
            int i = Random.Range(0, cl.Length);
            sfx.clip = cl[i];
            sfx.Play(0);
            // Pitch is set after Play, so it still applies to the clip just started.
            sfx.pitch = Random.Range(0.75f, 1.25f);
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.GetComponent<Collider>().enabled = false;
        }
	}
}
