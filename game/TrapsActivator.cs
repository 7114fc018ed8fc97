/*
 * On wake, turns on only the object that matches the current level's zone type and leaves the
 * others as they are. A null object for that zone means nothing is activated.
 */
using UnityEngine;

public class TrapsActivator : MonoBehaviour
{
	public GameObject Ice;
	public GameObject Desert;
	public GameObject Jungle;
	public GameObject Japan;
	
	private void Awake()
	{
		// disable to enable some things that is exclusive for an zone. 
		if(GameManager.CurrentLevel.Type == ZoneType.Jungle && Jungle != null)
		{
			Jungle.SetActive(true);
		}
		else if(GameManager.CurrentLevel.Type == ZoneType.Desert && Desert != null)
		{
			Desert.SetActive(true);
		}
		else if(GameManager.CurrentLevel.Type == ZoneType.Ice && Ice != null)
		{
			Ice.SetActive(true);
		}
		else if(GameManager.CurrentLevel.Type == ZoneType.Japan && Japan != null)
		{
			Japan.SetActive(true);
		}
	}
}
