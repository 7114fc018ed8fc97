using UnityEngine;

public class SetLastCostume : MonoBehaviour 
{
	public SkinnedMeshRenderer Mesh;
	public Animator Anim;
	
	// sets the mesh and anim to last used costume when loads the scene
	public void OnEnable()
	{
		Mesh.sharedMesh = GameManager.Player.SuitController.Jack.sharedMesh;
		// The equipped taunt name is used as the Animator state, with a normalized transition of
		// 1.
		Anim.CrossFade(SaveSystem.Taunts.CurrentEquipped, 1);
	}
}
