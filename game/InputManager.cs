using UnityEngine;

/// <summary>
/// An on-screen button; NGUI sends it OnPress while it is held and released.
/// </summary>
public class InputManager : MonoBehaviour
{
	public ButtonType Button = ButtonType.Roll;

	public bool Rolling { get; private set; }

	private void OnPress(bool pressed)
	{
		if(Button == ButtonType.Roll) Rolling = pressed;
	}
}
