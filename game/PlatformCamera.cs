using UnityEngine;

/// <summary>
/// Follows the player at Offset; shakes and zooms on the level's triggers.
/// </summary>
public class PlatformCamera : MonoBehaviour
{
	public static PlatformCamera Instance;

	public Vector3 Offset = new Vector3(0, 2, -10);
	public float Zoom = 5;

	private Vector3 defaultOffset;
	private Vector3 targetOffset;
	private float defaultZoom;
	private float targetZoom;
	private float zoomSpeed;
	private Vector3 shakePower;
	private float shakeEnd;

	private void Awake()
	{
		Instance = this;
		defaultOffset = targetOffset = Offset;
		defaultZoom = targetZoom = Zoom;
	}

	/// <summary>
	/// Moves the camera off its place within ±power each frame for duration seconds.
	/// </summary>
	public void Shake(Vector3 power, float duration)
	{
		shakePower = power;
		shakeEnd = Time.time + duration;
	}

	/// <summary>
	/// Moves the offset and the zoom toward these at speed (units a second).
	/// </summary>
	public void CustomZoom(Vector3 offset, float zoom, float speed)
	{
		targetOffset = offset;
		targetZoom = zoom;
		zoomSpeed = speed;
	}

	public void ResetCustomZoom()
	{
		CustomZoom(defaultOffset, defaultZoom, zoomSpeed);
	}

	private void LateUpdate()
	{
		Offset = Vector3.MoveTowards(Offset, targetOffset, zoomSpeed * Time.deltaTime);
		Zoom = Mathf.MoveTowards(Zoom, targetZoom, zoomSpeed * Time.deltaTime);

		Vector3 p = GameManager.Player.CachedTransform.position + Offset;
		if(Time.time < shakeEnd)
			p += new Vector3(Random.Range(-shakePower.x, shakePower.x), Random.Range(-shakePower.y, shakePower.y), Random.Range(-shakePower.z, shakePower.z));
		transform.position = p;
	}
}
