/*
 * Drives the game's windows through simulated frames on a scene from World.New. xUnit makes a new
 * instance for each test, so each test starts from a reset engine, save and store. Helpers step
 * time in 0.02-second frames, kill the player on a trap built in the constructor, and read back
 * window, balance, sound and event state. The tests follow a run from death through the save-me
 * countdown, revives, chest and score window, then the shop, talent, taunt and free-reward
 * screens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmetra.GearJackBH;
using UnityEngine;
using UnityEngine.Cloud.Analytics;

/// <summary>
/// The windows' jobs as a player meets them, then the rules they rest on.
/// </summary>
public class ScreenTests
{
	/// <summary>
	/// The field initialiser runs before the constructor body, so the trap is made after World.New
	/// has reset the engine.
	/// </summary>
	private MainScene scene = World.New();
	private ShopWindow shop;
	private TalentsWindow talents;
	private TauntsWindow taunts;
	private GameObject trap;

	private static GameState State { get { return GameManager.Instance.CurrentState; } }

	public ScreenTests()
	{
		trap = new GameObject("Spikes");
		trap.AddComponent<BoxCollider>();
		trap.AddComponent<DeathTrigger>();

		shop = scene.GUI.ShopWindow;
		talents = scene.GUI.TalentsWindow;
		taunts = scene.GUI.TauntsWindow;
	}

	private static void Run(float seconds)
	{
		// Starting half a frame in keeps float drift from adding a frame: Run(0.04f) steps at 0.01
		// and 0.03, which is two frames, and Run(2.9f) gives 145.
		for (float t = 0.01f; t < seconds; t += 0.02f)
			EngineHost.Frame(0.02f);
	}

	private static bool Open(Component window)
	{
		return window.gameObject.activeSelf;
	}

	private static void Show(Component window)
	{
		window.gameObject.SetActive(true);
		Run(0.04f);
	}

	private static decimal Balance(string currency)
	{
		return Unibiller.GetCurrencyBalance(currency);
	}

	private static T Last<T>(List<T> list)
	{
		return list[list.Count - 1];
	}

	private static string LastEvent()
	{
		return Last(GA.API.Design.Queue).Key;
	}

	private string LastSound()
	{
		return Last(scene.Manager.GetComponent<AudioSource>().Played).name;
	}

	// Runs into the trap; the save-me window has just opened.
	private void Die()
	{
		// With no run in progress, a new one is started and given five frames. Then the trap
		// fires, and up to 200 frames (4 s) pass waiting for Death, so a missed death ends the
		// wait instead of hanging.
		if (State != GameState.Playing)
		{
			GameManager.Instance.RestartGame(false, 0, true);
			Run(0.1f);
		}
		trap.SendMessage("OnTriggerEnter", scene.PlayerCollider);
		for (int i = 0; i < 200 && State != GameState.Death; i++)
			EngineHost.Frame(0.02f);
	}

	private void EndRun()
	{
		Die();
		// Waits up to 400 frames (8 s) for the save-me window to close by itself, so the run ends
		// with no revive.
		for (int i = 0; i < 400 && Open(scene.SaveMe); i++)
			EngineHost.Frame(0.02f);
	}

	private void Tap()
	{
		scene.SaveMe.OnSaveMeClicked();
	}

	[Theory]
	[InlineData(null)]
	[InlineData("keys")]
	[InlineData("g_keys")]
	public void SaveMeCountdownEndsTheRunAtTheChestOrTheScore(string key)
	{
		Unibiller.CreditBalance("stars", 5);
		if (key != null)
			SaveSystem.Inventory.AddItem(key, 1);
		Die();
		Assert.True(Open(scene.SaveMe));
		Assert.Equal("3", scene.SaveMe.SecondsLabel.text);
		// The label reads 3 at death and 1 after 2.9 s. Another 0.2 s passes the three-second
		// mark, and the window closes with the state Over.
		Run(2.9f);
		Assert.Equal("1", scene.SaveMe.SecondsLabel.text);
		Run(0.2f);
		Assert.False(Open(scene.SaveMe));
		Assert.Equal(GameState.Over, State);
		Assert.Equal(key != null, Open(scene.Treasure));
		Assert.Equal(key == null, Open(scene.ScoreWindow));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void StarsReviveAtACostDoublingPerRevive(bool cheapParts)
	{
		Unibiller.CreditBalance("stars", 3);
		if (cheapParts)
			SaveSystem.Talents.AddTalent("t_cheap_parts", 1);
		Die();
		Tap();
		Assert.Equal(GameState.Playing, State);
		Assert.False(Open(scene.SaveMe));
		Assert.Equal(2m, Balance("stars"));
		Assert.Equal(1, SaveSystem.Stats.Get("save_me", StatsType.Record));

		Die();
		int cost = cheapParts ? 1 : 2;
		// Three stars less the first revive's 1 leaves 2. On the second death the price is 2
		// without the talent or 1 with t_cheap_parts, and after that revive the multiplier
		// World.New set to 1 reads 4.
		Assert.Equal("x" + cost, scene.SaveMe.DiamondsCost.text);
		Tap();
		Assert.Equal(2m - cost, Balance("stars"));
		Assert.Equal(4, WindowSaveMe.CostMultiplier);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WithoutStarsTheTapBuysAPackOrTheWindowEnds(bool paid)
	{
		Unibiller.CreditBalance("stars", 1);
		Die();
		Tap();
		Die();
		Assert.Equal(0.35f, scene.SaveMe.Button.alpha);
		if (paid)
			Unibiller.ApproveNextPurchase();
		Tap();
		Assert.Equal(paid ? GameState.Playing : GameState.Over, State);
		Assert.Equal(paid ? 8m : 0m, Balance("stars"));
		Assert.Equal(!paid, Open(scene.ScoreWindow));
	}

	[Fact]
	public void VideoOfferedOnAFirstDeathWithoutStarsRevives()
	{
		// its first roll, 29, is under 51: the video is offered
		UnityEngine.Random.seed = 3;
		Die();
		Assert.True(scene.SaveMe.VideoButton.activeSelf);
		Assert.Equal("6", scene.SaveMe.SecondsLabel.text);
		scene.SaveMe.OnWatchVideoClicked();
		Assert.Equal(GameState.Playing, State);
		Assert.False(Open(scene.SaveMe));
		Assert.Equal(1, SaveSystem.Stats.Get("save_me", StatsType.Record));
	}

	private static RewardData Bag(ActionType action, int value)
	{
		RewardData data = ScriptableObject.CreateInstance<RewardData>();
		data.Rewards = new List<Reward> { new Reward { Action = action, MinValue = value, MaxValue = value } };
		return data;
	}

	[Fact]
	public void KeysOpenTheChestGoldenFirstThenTheScoreShows()
	{
		TreasureWindow t = scene.Treasure;
		t.GoldRewards = Bag(ActionType.ChangeStars, 5);
		// Golden keys draw from GoldRewards (five stars) and plain keys from Rewards (ten gears),
		// so each payout shows which chest opened.
		t.Rewards = Bag(ActionType.ChangeGears, 10);
		SaveSystem.Inventory.AddItem("keys", 1);
		SaveSystem.Inventory.AddItem("g_keys", 1);
		EndRun();
		Assert.Equal("Icon-Golden-Key", t.KeySprite.spriteName);
		Assert.False(t.CashButton.activeSelf);

		// Each chest takes two clicks with 0.8 s between them. The first opens and pays; the
		// second moves to the next key or, after the last one, closes the chest for the score.
		t.SendMessage("OnClick");
		Assert.Equal(5m, Balance("stars"));
		Run(0.8f);
		Assert.Equal("x5", t.TreasureQuantity.text);
		Assert.Equal("Reward", LastSound());
		Assert.Equal("Key", t.KeySprite.spriteName);
		t.SendMessage("OnClick");
		Run(0.8f);
		Assert.False(t.Treasure.activeSelf);

		t.SendMessage("OnClick");
		Run(0.8f);
		Assert.Equal(10m, Balance("gears"));
		Assert.Equal("Fail", LastSound());
		t.SendMessage("OnClick");
		Run(0.8f);
		Assert.False(Open(t));
		Assert.True(Open(scene.ScoreWindow));
	}

	[Fact]
	public void CashTurnsKeysIntoTwentyFiveGearsEach()
	{
		SaveSystem.Inventory.AddItem("keys", 3);
		EndRun();
		scene.Treasure.Cash();
		Assert.Equal(75m, Balance("gears"));
		Assert.Equal(0, SaveSystem.Inventory.GetItem("keys"));
		Assert.False(Open(scene.Treasure));
		Assert.True(Open(scene.ScoreWindow));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(100000)]
	public void ScoreWindowShowsTheRunAndBanksItsStats(int best)
	{
		// With a best of 0 the run sets a record, while 100000 stays above the run's score, which
		// picks the other result sprite.
		SaveSystem.Stats.Add("score", best, StatsType.Highest);
		SaveSystem.Stats.Add("tricks", 3, StatsType.Achievements);
		GameManager.Instance.RestartGame(false, 0, true);
		Run(1);
		scene.Pickup(0).SendMessage("OnTriggerEnter", scene.PlayerCollider);
		SaveSystem.Stats.Add("tricks", 2, StatsType.Current);
		EndRun();

		WindowScore w = scene.ScoreWindow;
		Assert.Equal(GameManager.Score.Score.ToString(), w.Score.text);
		Assert.Equal("1", w.Gears.text);
		Assert.Equal("x1", w.Multi.text);
		Assert.Equal(best == 0 ? "New-Record" : "Your-Result", w.Result.spriteName);
		// Ending the run clears the Current stats. After the reload, the label reads the earlier 3
		// plus the run's 2, so 5 tricks padded to six digits.
		Assert.Empty(SaveSystem.Stats.GetAll(StatsType.Current));
		SaveSystem.Load();
		GameObject go = new GameObject("Tricks");
		// The object stays inactive while the label's fields are set, so its enable code runs only
		// once SetActive(true) is called.
		go.SetActive(false);
		StatLabel label = go.AddComponent<StatLabel>();
		label.LocKey = "stat_tricks";
		label.StatsName = "tricks";
		label.Label = go.AddComponent<UILabel>();
		go.SetActive(true);
		Assert.Equal("Tricks: 000005", label.Label.text);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void HomeOrRestartLeavesTheScore(bool restart)
	{
		EndRun();
		if (restart)
			scene.ScoreWindow.OnRestartButton();
		else
			scene.ScoreWindow.OnHomeButton();
		// Either button closes the score at once, and 0.6 s (30 frames) later restart leaves the
		// state Playing while home leaves it Idle.
		Assert.False(Open(scene.ScoreWindow));
		Run(0.6f);
		Assert.Equal(restart ? GameState.Playing : GameState.Idle, State);
	}

	[Fact]
	public void ScoreIsSharedAsAReplayAndAsPostsWithTheScreenshot()
	{
		EndRun();
		WindowScore w = scene.ScoreWindow;
		int shown = Everyplay.SharingModalShown;
		// This click comes with recording off and must not open the sharing modal; only the click
		// after enabling it adds one.
		w.OnReplayButtonClick();
		SaveSystem.Settings.VideoRecording = true;
		w.OnReplayButtonClick();
		Assert.Equal(shown + 1, Everyplay.SharingModalShown);

		// The score fixes the post text. After 1.1 s, the tweet names screenshot.png in the data
		// folder and the Facebook post carries that file's bytes.
		GameManager.Score.Score = 42;
		TwitterCombo.showLoginDialog();
		w.OnTwitterButtonClick();
		w.OnFacebookButtonClick();
		Run(1.1f);
		string text = "New record: 42 points!";
		KeyValuePair<string, string> tweet = Last(TwitterCombo.Posts);
		Assert.Equal(text, tweet.Key);
		Assert.Equal(Application.persistentDataPath + "/screenshot.png", tweet.Value);
		KeyValuePair<string, byte[]> post = Last(Facebook.instance.Posts);
		Assert.Equal(text, post.Key);
		Assert.Equal(File.ReadAllBytes(tweet.Value), post.Value);
	}

	[Fact]
	public void ShopShowsTheCatalogueItemAndBuysItAtTheStore()
	{
		EndRun();
		scene.ScoreWindow.OnShopButton();
		Assert.False(Open(scene.ScoreWindow));
		Assert.True(Open(shop));
		ShopButton button = MainScene.Add<ShopButton>(shop.BaseColumn, "Stars10");
		button.Id = "com.lorritecgames.gearjackblackhole.stars10b";
		// The button is added by hand with a store id, and selecting it fills the title and price
		// from the catalogue.
		shop.OnItemSelected(button.Id);
		Assert.Equal("10 Stars", shop.Title.text);
		Assert.Equal("$0.99", shop.Cost.text);

		// An unapproved purchase logs purchase_failed. The approved retry credits 10 stars, logs
		// the title and shows a thank-you that hides after 3.1 s.
		shop.OnItemBuy();
		Assert.Equal("player:purchase_failed", LastEvent());
		Unibiller.ApproveNextPurchase();
		shop.OnItemBuy();
		Assert.Equal(10m, Balance("stars"));
		Assert.Equal("player:purchase:10 Stars", LastEvent());
		Notification note = scene.GUI.Notification;
		Assert.True(Open(note));
		Assert.Equal("Thanks for your purchase!", note.Label.text);
		Run(3.1f);
		Assert.False(Open(note));
	}

	[Theory]
	[InlineData("Facebook")]
	[InlineData("Twitter")]
	public void SocialRewardPaysTwoHundredGearsOnce(string network)
	{
		Show(shop);
		// Each pass presses the network button and then buy. Only the first pass shows the cost
		// panel, so two passes pay 200 gears once, and the last opened URL names the network.
		shop.SendMessage("OnApplicationPause", false);
		for (int i = 0; i < 2; i++)
		{
			if (network == "Facebook")
				shop.OnFacebookButton();
			else
				shop.OnTwitterButton();
			Assert.Equal(i == 0, shop.Cost.parent.gameObject.activeSelf);
			shop.OnItemBuy();
			Run(1.1f);
		}
		Assert.Equal(200m, Balance("gears"));
		Assert.Contains(network.ToLower() + ".com", Last(Application.OpenedURLs));
	}

	[Fact]
	public void TalentsListedAndBoughtUpToMax()
	{
		Show(talents);
		Transform table = talents.Table.transform;
		Assert.Equal(GameManager.DB.Talents.Count, table.childCount);
		GameObject row = table.GetChild(1).gameObject;
		Assert.Equal("Strong Magnet", row.GetComponent<TalentButton>().TalentName.text);

		row.SendMessage("OnClick");
		Assert.Equal("Talent-Magnet", talents.Sprite.spriteName);
		// The description shows the next level's value, 2 at level 0 and 4 at level 1, like
		// GetNextValue in DataTests.
		Assert.Equal("The magnet lasts 2 seconds longer.", talents.Description.text);
		Assert.Equal("100", talents.Cost.text);
		talents.OnTalentBuy();
		Assert.Equal("Error", LastSound());

		Unibiller.CreditBalance("gears", 700);
		talents.OnTalentBuy();
		Assert.Equal(1, SaveSystem.Talents.GetLevel("t_magnet"));
		Assert.Equal("The magnet lasts 4 seconds longer.", talents.Description.text);
		Assert.Equal("player:talent:Magnet", LastEvent());
		talents.OnTalentBuy();
		talents.OnTalentBuy();
		Assert.Equal(3, SaveSystem.Talents.GetLevel("t_magnet"));
		Assert.Equal("MAX", talents.Cost.text);
		// Three buys reach level 3 and spend all 700 credited gears, and at the top the cost reads
		// MAX and the slider is full.
		Assert.Equal(700, SaveSystem.Stats.Get("gears_spent", StatsType.Achievements));
		Assert.Equal(1f, row.GetComponent<TalentButton>().Slider.value);
	}

	[Fact]
	public void TauntShownBoughtEquippedThenPlayedByTheCostume()
	{
		SaveSystem.Taunts.Owned["Dance"] = 1;
		SaveSystem.Taunts.CurrentEquipped = "Dance";
		Show(taunts);
		Assert.Equal(2, taunts.Table.transform.childCount);
		TauntButton dance = taunts.Table.transform.GetChild(0).GetComponent<TauntButton>();
		TauntButton wave = taunts.Table.transform.GetChild(1).GetComponent<TauntButton>();
		Assert.Equal("Wave", wave.Title.text);
		Assert.True(dance.Check.enabled);

		wave.SendMessage("OnClick");
		Assert.Equal("Jack", taunts.Mesh.sharedMesh.name);
		Assert.Equal(150f, taunts.MeshAnimator.transform.parent.localEulerAngles.y);
		Assert.Equal("Wave", taunts.MeshAnimator.CurrentState);
		Assert.Equal("500", taunts.Cost.text);
		taunts.OnBuy();
		Assert.Equal("Error", LastSound());
		Unibiller.CreditBalance("gears", 500);
		taunts.OnBuy();
		Assert.True(SaveSystem.Taunts.Owned.ContainsKey("Wave"));
		Assert.Equal("player:taunts:Wave", LastEvent());
		Assert.True(taunts.EquipButton.activeSelf);

		taunts.OnEquip();
		Assert.True(wave.Check.enabled);
		Assert.False(dance.Check.enabled);
		// The object is built inactive so its fields are set before its enable code runs. Once
		// enabled, it plays the equipped taunt on the player's current suit mesh.
		GameObject menu = new GameObject("Menu");
		menu.SetActive(false);
		SetLastCostume last = menu.AddComponent<SetLastCostume>();
		last.Mesh = menu.AddComponent<SkinnedMeshRenderer>();
		last.Anim = menu.AddComponent<Animator>();
		menu.SetActive(true);
		Assert.Equal("Wave", last.Anim.CurrentState);
		Assert.Same(scene.Jack.SuitController.Jack.sharedMesh, last.Mesh.sharedMesh);
	}

	[Fact]
	public void FreeStarVideoGivesAStarAndWaitsFourHours()
	{
		GratisWindow gratis = scene.GUI.GratisWindow;
		EndRun();
		// Ending a first run offers the free reward. Taking it pays one star and moves the next
		// reward four hours on, a date that survives a reload and stops the next offer.
		Assert.True(Open(gratis));
		gratis.GetReward();
		Assert.Equal(1m, Balance("stars"));
		Assert.False(Open(gratis));
		Assert.Equal("You got a new reward!", scene.GUI.Notification.Label.text);
		DateTime next = SaveSystem.SavedData.Adverts.NextRewardDate;
		Assert.InRange(next, DateTime.UtcNow.AddHours(3.9), DateTime.UtcNow.AddHours(4));
		SaveSystem.Load();
		Assert.Equal(next, SaveSystem.SavedData.Adverts.NextRewardDate);
		EndRun();
		Assert.False(Open(gratis));
	}

	[Fact]
	public void AfterThreeRunsTheNextIdleShowsAVideoAndPaysItsReward()
	{
		for (int run = 1; run <= 3; run++)
		{
			EndRun();
			scene.ScoreWindow.OnHomeButton();
			Run(0.6f);
			// Only the third return to idle pays 100 gears, after which the advert counter is back
			// to 0.
			Assert.Equal(run == 3 ? 100m : 0m, Balance("gears"));
		}
		Assert.Equal(0, SaveSystem.SavedData.Adverts.Counter);
		Assert.InRange(ImpactManager.ShowThreesold, 3, 4);
	}

	[Fact]
	public void AnalyticsStartsWithItsProjectId()
	{
		Assert.Equal("example-project", UnityAnalytics.ProjectId);
	}
}
