/*
 * Holds one public string Id, set per instance in the inspector.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour
{
	public string Id;
}
