// Stand-in for the NGUI interface plug-in: rects, panels, widgets, labels and sprites. Not NGUI's code.
using System;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();

	/// <summary>The nearest UIRect on an ancestor (not on this object).</summary>
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t; t = t.parent)
			{
				UIRect rect = t.GetComponent<UIRect>();
				if (rect) return rect;
			}
			return null;
		}
	}
}

public class UIPanel : UIRect
{
}

public class UIWidget : UIRect
{
	public int width = 100;
	public int height = 100;
	public float alpha = 1;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISpriteData
{
	public int width;
	public int height;
}

public class UISprite : UIWidget
{
	public string spriteName;

	// The atlas art is missing: every sprite is a blank square placeholder.
	public UISpriteData GetAtlasSprite()
	{
		return new UISpriteData { width = 64, height = 64 };
	}
}
