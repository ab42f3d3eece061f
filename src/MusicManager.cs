/*
 * Keeps one music object alive across scene loads, and restarts its clip once playback passes 130
 * seconds.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{   
    static bool exists;
    AudioSource audioSource;
    [SerializeField]
    float currMusicTime;
    // Start is called before the first frame update

	private void Awake()
	{
        // The static flag survives scene loads, so a copy placed in a reloaded scene destroys
        // itself instead of starting a second track.
        if (!exists)
        {
            DontDestroyOnLoad(this.gameObject);
            exists = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
	}
	void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.time = currMusicTime;
    }

    // Update is called once per frame
    void Update()
    {
        currMusicTime = audioSource.time;
        if (currMusicTime > 130)
        {
            audioSource.Play();
            currMusicTime = 0;
        }
    }
}
