// Stand-in for 2D Toolkit's camera (tk2dCamera, tk2dCameraResolutionOverride, tk2dCameraAnchor):
// there is no screen, so the resolutions and the override are the values the host sets.
using System;
using UnityEngine;

[Serializable]
public class tk2dCameraResolutionOverride
{
	public float scale = 1f;

	public Vector2 offsetPixels;
}

public class tk2dCamera : MonoBehaviour
{
	public Vector2 TargetResolution { get; set; }

	public Vector2 ScaledResolution { get; set; }

	public tk2dCameraResolutionOverride currentResolutionOverride { get; set; }
}

public class tk2dCameraAnchor : MonoBehaviour
{
	public Vector2 offset;
}
