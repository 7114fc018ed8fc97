/*
 * Listens for game state changes from wake until destruction. Once the player is teleported, it
 * sets the player's speed to its maximum run speed.
 */
using UnityEngine;

public class SetupPlayerOnLoad : MonoBehaviour
{
	public float Speed = 15;
	
	private float previousSpeed;
	
	private void Awake() 
	{
		Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
	}
	
	private void OnDestroy()
	{
		// Pairs with the AddListener call in Awake.
		Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
	}
	
	private void OnGameStateChanged(GameStateChanged game)
	{
		if(game.State == GameState.Teleported)
		{
			GameManager.Player.SetSpeed(GameManager.Player.MAX_RUN_SPEED, true);
		}
		else if(game.State == GameState.Teleporting)
		{	
		}
	}
}
