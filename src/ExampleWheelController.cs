/*
 * Spins a rigidbody wheel with the up and down arrow keys and passes its spin rate to a material's
 * _MotionAmount shader property.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{

	public float acceleration;
	public Renderer motionVectorRenderer;
	private Rigidbody m_Rigidbody;
	
	// Use this for initialization
	void Start () 
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Rigidbody.maxAngularVelocity = 100f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKey(KeyCode.UpArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3( -1f * acceleration, 0f, 0.0f) , ForceMode.VelocityChange);
		}
		else if(Input.GetKey(KeyCode.DownArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3( 1f * acceleration, 0f, 0.0f) , ForceMode.VelocityChange);
		}

		// Angular speed is capped at 100, so this value falls in -1..1 before clamping to ±0.25.
		// For example, an x velocity of -30 gives 0.3, which is clamped to 0.25.
		float spinAmmount = -m_Rigidbody.angularVelocity.x / 100;

		if (motionVectorRenderer)
		{
			motionVectorRenderer.material.SetFloat (Uniforms._MotionAmount, Mathf.Clamp (spinAmmount, -0.25f, 0.25f));
		}
	}

	static class Uniforms
	{
		internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
	}
}
