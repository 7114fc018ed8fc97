/*
 * On wake, sets the UI sprite to the Android sprite name and places it at local (0, 15, 0).
 */
using UnityEngine;

public class AdaptIcon : MonoBehaviour 
{
	public string iPhoneSprite;
	public string AndroidSprite;
	
	public UISprite Sprite;
	
	public void Awake()
	{
		Sprite.spriteName = AndroidSprite;
		
		Sprite.transform.localPosition = new Vector3(0, 15, 0);
	}
}
