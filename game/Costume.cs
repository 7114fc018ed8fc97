/*
 * One costume: an Id string paired with its main mesh.
 */
using UnityEngine;

[System.Serializable]
public class Costume
{
	public string Id;
	public Mesh MainMesh;
}
