// Stand-in for 2D Toolkit's animated sprite (tk2dAnimatedSprite): there is no art, so every clip
// lasts ClipLength seconds of game time; when a clip that was played ends, animationCompleteDelegate
// is called with the sprite and its clipId.
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public const float ClipLength = 0.25f;

	public int clipId;

	public AnimationCompleteDelegate animationCompleteDelegate;

	private float clipTimeLeft = -1f;

	public void Play()
	{
		clipTimeLeft = ClipLength;
	}

	public void Play(string name)
	{
		Play();
	}

	public void PlayFromFrame(int frame)
	{
		Play();
	}

	private void Update()
	{
		if (clipTimeLeft < 0f)
		{
			return;
		}
		clipTimeLeft -= Time.deltaTime;
		if (clipTimeLeft <= 0f)
		{
			clipTimeLeft = -1f;
			if (animationCompleteDelegate != null)
			{
				animationCompleteDelegate(this, clipId);
			}
		}
	}
}
