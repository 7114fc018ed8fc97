/*
 * Shows one talent entry in a list. Load stores the talent, sets its localized name and icon, then
 * calls Refresh to show level progress on the slider. A click passes the talent and this button
 * through the static Selected action, so a listener can call Refresh again after a purchase.
 */
using System;
using UnityEngine;

public class TalentButton : MonoBehaviour
{
    public static Action<Talent, TalentButton> Selected = null;

    public UILabel TalentName = null;
    public UISprite IconSprite = null;
    public UISlider Slider = null;

    private Talent talent = null;

    public void Load(Talent t)
    {
        talent = t;
		
        TalentName.text = Localization.Get(talent.Id +"_name");

		if (talent.Icon != string.Empty && IconSprite != null)
		{
			IconSprite.spriteName = talent.Icon;
			
			// The icon is drawn at 80% of its atlas size and truncated to an int, so a 100x64
			// sprite becomes 80x51.
			IconSprite.width = (int)(IconSprite.GetAtlasSprite().width * 0.8f);
			IconSprite.height = (int)(IconSprite.GetAtlasSprite().height * 0.8f);
		}
		else
		{
			Debug.LogWarning("Talent Icon is Missing, or there is an issue with the sprite!");
		}

        Refresh();
    }

    public void OnClick()
    {
        if (Selected != null)
        {
            Selected(talent, this);
        }
    }

    public void Refresh()
    {
        // The cast avoids integer division, so level 2 of 5 gives 0.4 rather than 0.
        Slider.value = (float)talent.CurrentLevel / talent.Levels;
    }
}
