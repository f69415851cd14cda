/*
 * Moves an object by an offset while keeping its box collider's extent inside the shared
 * Types.bounds play area.
 */
using UnityEngine;

public class Mover : MonoBehaviour {

	private Vector2 halfSize = Vector2.zero;

	// Use this for initialization
	void Start () {
	
		BoxCollider collider = GetComponent<BoxCollider>();
		if (collider == null)
		{
			Debug.LogError("Box collider not found!");
		}
		else
		{
			halfSize = new Vector2(collider.size.x/2f, collider.size.y/2f);
		}
	}

	public void Move(Vector2 deltaPos)
	{
		Vector3 newPos = new Vector3(transform.position.x + deltaPos.x, transform.position.y + deltaPos.y, transform.position.z);
		// The clamp uses half the collider size, so the edge rather than the centre stops at the
		// bound. For example, width 0.2 moved to x -1.6 ends at -1.42. With no collider, the half
		// size stays zero and the centre is clamped.
		if (newPos.x - halfSize.x < Types.bounds.xMin)
			newPos.x = Types.bounds.xMin + halfSize.x;
		else if (newPos.x + halfSize.x > Types.bounds.xMax)
			newPos.x = Types.bounds.xMax - halfSize.x;

		if (newPos.y - halfSize.y < Types.bounds.yMin)
			newPos.y = Types.bounds.yMin + halfSize.y;
		else if (newPos.y + halfSize.y > Types.bounds.yMax)
			newPos.y = Types.bounds.yMax - halfSize.y;

		transform.position = newPos;
	}
}
