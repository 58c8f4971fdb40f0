using UnityEngine;

// Very simple wheel controller that controls the rotation of the wheel based on the user
// input and automatically updates the motion vector overlay if there is one.
[RequireComponent(typeof(Rigidbody))]
public class ExampleWheelController : MonoBehaviour
{
    // User accleration
	public float acceleration;

    // Renderer used to render a fade up obscenely fast trying to show motion vectors.
	public Renderer motionVectorRenderer;

    // Rigidbody of the object
    Rigidbody m_Rigidbody;

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised from the engine default so torque can spin the wheel up to 100 rad/s.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        // Accelerate in any direction.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // VelocityChange ignores mass, so each frame adds acceleration straight to angular
            // velocity, and the effect depends on frame rate.
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0.0f, 0.0f), ForceMode.VelocityChange);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0.0f, 0.0f), ForceMode.VelocityChange);
        }

        // Update effect amount uniform.
        var rotVel = -m_Rigidbody.angularVelocity.x / 100f;
        // The effect gets the negated X spin divided by 100, clamped to ±0.25. An X spin of -20
        // gives 0.2, and beyond ±25 the value stays at ±0.25.
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(rotVel, -0.25f, 0.25f));
    }
}
