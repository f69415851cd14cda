/*
 * Lays out a grid of bricks (rows by columns) for one team around the spawner, then destroys the
 * spawner object.
 */
using UnityEngine;

public class BrickSpawn : MonoBehaviour {

	public Team team;
	public Brick brickPrefab;
	public int rows = 5;
	public int columns = 5;
	public float spacing = 0.6f;

	// Use this for initialization
	void Start () {
	
		// Each offset moves the grid back by half its span. With 5 rows at 0.6 spacing, the first
		// row starts 1.5 to the left. Rows step along x and columns along y.
		float rowOffset = rows * spacing * -0.5f;
		float columnOffset = columns * spacing * -0.5f;

		for (int y = 0; y < rows; y++)
		{
			for (int x = 0; x < columns; x++)
			{
				Brick brickTemp = (Brick)Brick.Instantiate(brickPrefab, new Vector3(transform.position.x + rowOffset + y*spacing, transform.position.y + columnOffset + x*spacing, transform.position.z), Quaternion.identity);
				brickTemp.GetComponent<TeamAffiliation>().team = team;
			}
		}

		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
