/*
 * Picks a random localized tip each time the label is enabled, using "init_tips" keys while
 * initialLoading is set and "tips" keys otherwise.
 */
using UnityEngine;

public class TipsLabel : MonoBehaviour
{
    public bool initialLoading = false;

	private UILabel label;
	public int howMany = 3;
	
	private void Awake()
	{
		label = GetComponent<UILabel>();
	}
	
	private void OnEnable()
	{
		// The integer Random.Range excludes its upper bound, so with howMany 3 the key ends in 0,
		// 1 or 2.
		int r = Random.Range(0, howMany);

        if (initialLoading == true)
        {
            label.text = Localization.Get("init_tips" + r);
        }
        else
        {
		    label.text = Localization.Get("tips" + r);
        }
	}
}
