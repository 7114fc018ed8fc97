using UnityEngine;

public class OnRendererVisibility : MonoBehaviour {

	public bool EnableGravity;
	public bool UpdateOfScreen;
	
	public void OnBecameVisible()
	{
		// WHEN IT SEE THE CAMERA ENABLE THE GRAVITY.
		if(EnableGravity && rigidbody != null) rigidbody.useGravity = true;
	}
	
	public void OnBecameInvisible()
	{
		// if the object dont needs to update when he not sees the camera
		// just disable the object
		if(!UpdateOfScreen)
		{
			// Once inactive, its renderer gets no visibility callbacks, so it stays off until
			// something else enables it.
			gameObject.SetActive(false);
		}
	}
}
