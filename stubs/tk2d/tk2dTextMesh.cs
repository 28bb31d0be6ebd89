// Stand-in for 2D Toolkit's tk2dTextMesh: Commit makes the text the one shown; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public string committedText = "";

	public void Commit() { committedText = text; }
}
