using UnityEngine;

public class Particles : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Removes the effect object after one run of its particle system.
		Destroy(this.gameObject, GetComponent<ParticleSystem>().duration);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
