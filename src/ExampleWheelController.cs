/*
 * Spins a rigidbody around its local X axis while the up or down arrow is held, and passes the
 * resulting spin to a renderer's shader as a clamped motion amount.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;
    Rigidbody m_Rigidbody;

    void Start ()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the physics spin cap so that held acceleration can keep increasing the angular
        // velocity.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Update ()
    {
        if (Input.GetKey( KeyCode.UpArrow ))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1*acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if(Input.GetKey( KeyCode.DownArrow ))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1 * acceleration, 0, 0), ForceMode.Acceleration);
        }


        // Spin is scaled so that 100 rad/s gives 1, then clamped to ±0.25. For example, −30 rad/s
        // on X gives 0.3, which is written as 0.25.
        var amount = -m_Rigidbody.angularVelocity.x / 100;
        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(amount, -0.25f, 0.25f));
        }
    }
}
