// Stand-in for 2D Toolkit's sprite: a component with a colour, nothing drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
}
