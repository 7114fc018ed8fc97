// Stand-in for the NGUI interface plug-in: table, scroll view, button, slider and scale tween. Not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public float padding;

	// Children one under another, in name order; a row without a widget is 100 high.
	public void Reposition()
	{
		List<Transform> rows = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			rows.Add(transform.GetChild(i));
		rows.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));

		float y = 0;
		foreach (Transform row in rows)
		{
			Vector3 p = row.localPosition;
			row.localPosition = new Vector3(p.x, y, p.z);
			UIWidget widget = row.GetComponent<UIWidget>();
			y -= (widget ? widget.height : 100) + padding;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	// Nothing scrolls here, so the view is always at its start.
	public void ResetPosition()
	{
	}
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 1;

	private float factor;
	private int direction;

	public void PlayForward()
	{
		direction = 1;
	}

	public void PlayReverse()
	{
		direction = -1;
	}

	private void Update()
	{
		if (direction == 0) return;
		factor = Mathf.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
		transform.localScale = Vector3.Lerp(from, to, factor);
		if (factor == 0 || factor == 1) direction = 0;
	}
}
