using UnityEngine;

/// <summary>
/// Dresses Jack in the equipped costume and swaps him for the ball on slides.
/// </summary>
public class SuitController : MonoBehaviour
{
	public SkinnedMeshRenderer Jack;
	public GameObject Ball;

	private void Start()
	{
		string id = SaveSystem.Armors.CurrentEquipped;
		Jack.sharedMesh = GameManager.DB.CostumeData.Costumes.Find(c => c.Id == id).MainMesh;
		SwitchToBall(false);
	}

	public void SwitchToBall(bool ball)
	{
		Ball.SetActive(ball);
		Jack.gameObject.SetActive(!ball);
	}
}
