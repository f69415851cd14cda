/*
 * Moves the ball toward its dribbler each frame and gives it an extra push along the contact
 * normal on every collision. A player can also kick it, which sets its velocity directly.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	private const float bounceForce = 2f;

	[HideInInspector]
	public Player dribbler;
	private AudioManager audio;

	// Use this for initialization
	void Start () {

		audio = (AudioManager)GameObject.FindObjectOfType(typeof(AudioManager));
		dribbler = null;
	}
	
	// Update is called once per frame
	void Update () {

		if (dribbler != null)
		{
			// Dividing the gap by the frame time gives a velocity that covers the whole gap in one
			// frame. For example, a gap of 0.02 at 0.016 s gives 1.25 per second.
			rigidbody.velocity = (dribbler.transform.position - transform.position) * (1/Time.deltaTime);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		audio.PlayClip(audio.bounceClip);
		ContactPoint contact = collision.contacts[0];
		rigidbody.AddForceAtPosition(contact.normal * bounceForce * rigidbody.velocity.magnitude, contact.point);
	}

	public void Kick(Vector2 vel)
	{
		audio.PlayClip(audio.bounceClip);
		rigidbody.velocity = vel;
	}
}
