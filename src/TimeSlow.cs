using UnityEngine;
using UnityEngine.UI;

public class TimeSlow : MonoBehaviour
{

    public float timeSlowPowerMax = 100f;
    public float timeSlowRate = .7f, timeSlowRegen = 5, timeSlowDrain = 10;
    public float timeSlowPower;
    public AudioClip slowDown, speedUp;
    public Slider TimeBar;
    // Start is called before the first frame update
    void Start()
    {
        timeSlowPower = timeSlowPowerMax;

    }

    // Update is called once per frame
    void Update()
    {
        // Slow time may continue while any power remains, but starting it requires more than 20.
        if (Input.GetButton("Fire2") && ((timeSlowPower > 0 && Time.timeScale == timeSlowRate) || timeSlowPower > 20))
        {
            if (Input.GetButtonDown("Fire2"))
            {
                AudioSource.PlayClipAtPoint(slowDown, GameObject.FindGameObjectWithTag("Player").transform.position);
            }
            Time.timeScale = timeSlowRate;
            // Drain is divided by the rate to offset the slowed deltaTime, so it drains at
            // real-time speed.
            timeSlowPower = timeSlowPower - Time.deltaTime * timeSlowDrain * (1 / timeSlowRate);
        }
        else
        {   
            if(Input.GetButtonUp("Fire2"))
            {
                AudioSource.PlayClipAtPoint(speedUp, GameObject.FindGameObjectWithTag("Player").transform.position, .75f);
            }
            Time.timeScale = 1;
            timeSlowPower = timeSlowPower + Time.deltaTime * timeSlowRegen;
            if (timeSlowPower > timeSlowPowerMax)
            {
                timeSlowPower = timeSlowPowerMax;
            }
        }
        //this fixes the funny business with rigidbody movement and lag if timescale slows down.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        TimeBar.value = timeSlowPower;
    }
    /// <summary>
    /// Restores full power; nothing calls it.
    /// </summary>
    void ResetSlowDuration()
    {
        timeSlowPower = timeSlowPowerMax;
    }
}
