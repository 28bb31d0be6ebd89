// Stand-in for 2D Toolkit's tk2dSprite and tk2dAnimatedSprite: nothing is drawn, the sprite keeps
// its colour and the name it was set to; its untrimmed bounds are a unit box.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName;

	public void SetSprite(string name) { spriteName = name; }

	public Bounds GetUntrimmedBounds() { return new Bounds(new Vector3(0, 0, 0), new Vector3(1, 1, 1)); }
}

// Plays its clip from Start for clipTime seconds, then calls animationCompleteDelegate once.
public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public AnimationCompleteDelegate animationCompleteDelegate;
	public float clipTime;
	public int clipId;
	float playedFor;
	bool completed;

	void Update()
	{
		playedFor += Time.deltaTime;
		if (!completed && playedFor >= clipTime)
		{
			completed = true;
			if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
		}
	}
}
