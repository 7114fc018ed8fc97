using System;
using UnityEngine;

/// <summary>
/// Holds the scene's windows (inactive until opened) and moves between them.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public WindowSaveMe SaveMeWindow;
	public TreasureWindow TreasureWindow;
	public WindowScore ScoreWindow;
	public ShopWindow ShopWindow;
	public GratisWindow GratisWindow;
	public TalentsWindow TalentsWindow;
	public TauntsWindow TauntsWindow;
	public Notification Notification;

	private void Awake()
	{
		Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
	}

	private void OnDestroy()
	{
		Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
	}

	private void Start()
	{
		if (TalentsWindow)
			TalentsWindow.PopulateGrid();
		if (TauntsWindow)
			TauntsWindow.PopulateGrid();
	}

	private void OnGameStateChanged(GameStateChanged e)
	{
		if (e.State == GameState.Death)
			SaveMeWindow.gameObject.SetActive(true);
		else if (e.State == GameState.Saved)
			SaveMeWindow.gameObject.SetActive(false);
	}

	/// <summary>
	/// The run is over: the chest comes first while keys are held, then the score.
	/// </summary>
	public void AfterSaveMe()
	{
		SaveMeWindow.gameObject.SetActive(false);
		GameManager.Instance.ChangeGameState(GameState.Over);

		if (SaveSystem.Inventory.GetItem("keys") > 0 || SaveSystem.Inventory.GetItem("g_keys") > 0)
			TreasureWindow.gameObject.SetActive(true);
		else
			ShowScorePanel();
	}

	/// <summary>
	/// The free star is offered with the run's result once the wait after the last one is over.
	/// </summary>
	public void ShowScorePanel()
	{
		ScoreWindow.gameObject.SetActive(true);

		if (GratisWindow && DateTime.UtcNow >= SaveSystem.SavedData.Adverts.NextRewardDate)
			GratisWindow.gameObject.SetActive(true);
	}

	public void HideScorePanel()
	{
		ScoreWindow.gameObject.SetActive(false);
	}

	public void HideTreasurePanel()
	{
		TreasureWindow.gameObject.SetActive(false);
	}

	public void OnShopButtonClicked()
	{
		HideScorePanel();
		ShopWindow.gameObject.SetActive(true);
	}

	public void OnGratisButtonCancelled()
	{
		GratisWindow.gameObject.SetActive(false);
	}
}
