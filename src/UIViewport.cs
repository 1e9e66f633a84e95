/*
 * Fits this camera's viewport between two anchors each LateUpdate, projecting them through
 * sourceCamera, which falls back to Camera.main, and scaling orthographicSize by the viewport's
 * height fraction.
 */
using UnityEngine;

/// <summary>
/// This script adjusts the camera's rect based on two anchors,
/// essentially allowing you to create a resizable viewport.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftScreen = sourceCamera.WorldToScreenPoint(topLeft.transform.position);
			Vector3 bottomRightScreen = sourceCamera.WorldToScreenPoint(bottomRight.transform.position);

			// Example: on a 1000x500 screen with anchors at (100,400) and (600,100), the rect is x
			// 0.1, y 0.2, width 0.5 and height 0.6, which gives a size of fullSize times 0.6.
			Rect newRect = new Rect(
				topLeftScreen.x / Screen.width, 
				bottomRightScreen.y / Screen.height,
				(bottomRightScreen.x - topLeftScreen.x) / Screen.width,
				(topLeftScreen.y - bottomRightScreen.y) / Screen.height
			);

			var newSize = fullSize * newRect.height;

			if (newRect != mCam.rect)
				mCam.rect = newRect;
			if (mCam.orthographicSize != newSize)
				mCam.orthographicSize = newSize;
		}
	}
}
