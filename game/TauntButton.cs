/*
 * Shows one taunt in a list, with a check mark on the equipped one. Load sets the title and turns
 * the check on when the saved equipped id matches. After that, the window's TauntEquip event
 * switches the check by comparing ids. A click sends the id and the taunt through the static
 * Selected action.
 */
using UnityEngine;
using System;

public class TauntButton : MonoBehaviour 
{
	public UILabel Title = null;
	public UISprite Check = null;
	public UISprite Icon = null;
	
	public static Action<string, Taunt> Selected = null;
	
	private Taunt taunt = null;
	
	public void Start()
	{
		TauntsWindow.TauntEquip += OnTauntEquip;
	}
	
	public void OnDestroy()
	{
		TauntsWindow.TauntEquip -= OnTauntEquip;
	}
	
	private void OnTauntEquip(string taunt)
	{
		if (this.taunt.Id == taunt)
		{
			Check.enabled = true;
		}
		else
		{
			Check.enabled = false;
		}
	}
	
	public void Load(Taunt c)
	{
		taunt = c;

		// Load only turns the check on and never off; clearing it is left to OnTauntEquip.
		if (SaveSystem.Taunts.CurrentEquipped == taunt.Id)
		{
			Check.enabled = true;
		}
		
		Title.text = taunt.Name;
	}
	
	private void OnClick()
	{
		if (Selected != null)
		{
			Selected(taunt.Id, taunt);
		}
	}
}
