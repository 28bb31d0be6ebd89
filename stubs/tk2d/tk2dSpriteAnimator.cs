// Stand-in for 2D Toolkit's tk2dSpriteAnimator: the scene names its clips; Play keeps the clip's
// name, nothing is animated.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string[] clipNames = new string[0];
	public string clipPlaying;

	public void Play(string name)
	{
		if (GetClipIdByName(name) < 0)
			Debug.LogError("Unable to find clip named '" + name + "' in library");
		else
			clipPlaying = name;
	}

	public void StopAndResetFrame() { clipPlaying = null; }

	public int GetClipIdByName(string name) { return System.Array.IndexOf(clipNames, name); }
}
