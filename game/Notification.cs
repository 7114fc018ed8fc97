using UnityEngine;

/// <summary>
/// A short message shown over the windows, hidden again a few seconds later.
/// </summary>
public class Notification : MonoBehaviour
{
	public UILabel Label;

	public void Show(string text, NotificationType type)
	{
		Label.text = text;
		gameObject.SetActive(true);
		CancelInvoke("Hide");
		Invoke("Hide", 3f);
	}

	private void Hide()
	{
		gameObject.SetActive(false);
	}
}
