using UnityEngine;

public class GreenScore : MonoBehaviour {

	private TextMesh text;

	// Use this for initialization
	void Start () {
	
		text = GetComponent<TextMesh>();
		if (text == null)
		{
			Debug.LogError("Could not get TextMesh!");
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Redrawn every frame from the static green brick count.
		text.text = "" + ScoreManager.greenBricks;

	}
}
