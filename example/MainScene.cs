/*
 * Builds the main scene's object tree in code and returns the pieces a driver needs to reach.
 * Build creates the GameManager object inactive and gives it its managers and level list. It then
 * hangs the player, the GUI and each window beneath it through the Add, Window, Panel and Grid
 * helpers, so GameManager's Awake can find them with GetComponentInChildren when the object is
 * switched on at the end. Row templates go under a separate Prefabs object that Build leaves
 * inactive. Pickup reads Items and Jack, so Build must have run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The core of the main scene, built in code as the engine would load it (scenes are not written):
/// the GameManager with its managers, the player with its power-ups, the camera, the HUD and the
/// save-me, treasure, score, shop, talents, taunts and free-star windows. Objects are wired while
/// inactive, then woken.
/// </summary>
public class MainScene
{
	public GameObject Manager;
	/// <summary>
	/// Inactive holder for the talent and taunt row templates, so the templates under it stay
	/// inactive in the hierarchy.
	/// </summary>
	public GameObject Prefabs;
	public GameManager Game;
	public JKController Jack;
	public CharacterController PlayerCollider;
	public ScoreLabel Hud;
	public GUIManager GUI;
	public WindowSaveMe SaveMe;
	public TreasureWindow Treasure;
	public WindowScore ScoreWindow;
	/// <summary>
	/// Loaded from Resources in Build; Pickup hands it to each collectable it makes.
	/// </summary>
	public ItemData Items;

	public static MainScene Build()
	{
		MainScene s = new MainScene();
		s.Prefabs = new GameObject("Prefabs");
		// Switched off before any template is added, so the row components placed under it do not
		// run Awake.
		s.Prefabs.SetActive(false);
		s.Items = Resources.Load<ItemData>("ItemData");

		s.Manager = new GameObject("GameManager");
		// Kept inactive while it is wired, because GameManager's Awake reads Levels and looks up
		// its managers among its children; it must wake only after both are in place.
		s.Manager.SetActive(false);
		s.Game = s.Manager.AddComponent<GameManager>();
		// Only Jungle is the start level, which GameManager picks with Levels.Find. Ice is locked,
		// and Teleport skips locked levels and the current one, so from Jungle the only choice is
		// Desert.
		s.Game.Levels = new List<Level>
		{
			new Level { Name = "Jungle", Type = ZoneType.Jungle, IsStartLevel = true },
			new Level { Name = "Desert", Type = ZoneType.Desert },
			new Level { Name = "Ice", Type = ZoneType.Ice, IsLocked = true }
		};
		s.Manager.AddComponent<ScoreManager>();
		// AudioManager plays its clips through an AudioSource beside it on this object.
		s.Manager.AddComponent<AudioSource>();
		s.Manager.AddComponent<AudioManager>();
		s.Manager.AddComponent<MissionManager>();
		s.Manager.AddComponent<SocialManager>();
		s.Manager.AddComponent<ImpactManager>();
		s.Manager.AddComponent<UnityAnalyticsIntegration>().projectId = "example-project";
		// The roll button sits on a child object, where GameManager finds it with
		// GetComponentInChildren.
		Add<InputManager>(s.Manager, "RollButton");

		// the player
		s.Jack = Add<JKController>(s.Manager, "Jack");
		GameObject player = s.Jack.gameObject;
		player.tag = "Player";
		// The collider that Program passes with OnTriggerEnter to the pickups and the trap.
		s.PlayerCollider = player.AddComponent<CharacterController>();
		s.Jack.Animator = player.AddComponent<Animator>();
		s.Jack.SuitController = player.AddComponent<SuitController>();
		s.Jack.SuitController.Jack = Add<SkinnedMeshRenderer>(player, "Suit");
		s.Jack.SuitController.Ball = new GameObject("Ball");
		s.Jack.SuitController.Ball.transform.parent = player.transform;
		s.Jack.Magnet = PowerUp<Magnet>(player, "Magnet", "t_magnet");
		// Only the magnet gets a trigger sphere.
		s.Jack.Magnet.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		// Shield is the power-up JKController.Immortal reads; GameManager disables it instead of
		// killing the player when a trap hits.
		s.Jack.Shield = PowerUp<PowerUp>(player, "Shield", "t_shield");
		s.Jack.GearDoubler = PowerUp<PowerUp>(player, "GearDoubler", "t_gear_doubler");
		s.Jack.MeterDoubler = PowerUp<PowerUp>(player, "MeterDoubler", "t_meter_doubler");

		// the interface
		s.GUI = Add<GUIManager>(s.Manager, "GUI");
		GameObject gui = s.GUI.gameObject;
		s.Hud = Add<ScoreLabel>(gui, "HUD");
		s.Hud.Score = Add<UILabel>(s.Hud.gameObject, "Score");
		s.Hud.Gears = Add<UILabel>(s.Hud.gameObject, "Gears");
		// Window leaves each window inactive, so it stays closed until something opens it.
		s.GUI.Notification = Window<Notification>(gui, "Notification");
		s.GUI.Notification.Label = Add<UILabel>(s.GUI.Notification.gameObject, "Label");

		// Chained assignment: the same component is kept here and on GUIManager, which opens it
		// when the state changes to Death.
		s.SaveMe = s.GUI.SaveMeWindow = Window<WindowSaveMe>(gui, "SaveMe");
		GameObject w = s.SaveMe.gameObject;
		s.SaveMe.SecondsLabel = Add<UILabel>(w, "Seconds");
		s.SaveMe.DiamondCounterLabel = Add<UILabel>(w, "Stars");
		s.SaveMe.DiamondsCost = Add<UILabel>(w, "Cost");
		s.SaveMe.VideoButton = new GameObject("Video");
		s.SaveMe.VideoButton.transform.parent = w.transform;
		s.SaveMe.Button = Add<UISprite>(w, "SaveMeButton");
		s.SaveMe.Button.gameObject.AddComponent<BoxCollider>();

		s.Treasure = s.GUI.TreasureWindow = Window<TreasureWindow>(gui, "Treasure");
		TreasureWindow t = s.Treasure;
		w = t.gameObject;
		t.Rewards = Resources.Load<RewardData>("Rewards");
		t.GoldRewards = Resources.Load<RewardData>("GoldRewards");
		t.Chest = Add<Animation>(w, "Chest");
		// Registers clips named Open and Close, each one second long, so the chest's Animation has
		// clips under those names.
		t.Chest.AddClip(new AnimationClip { name = "Open", length = 1 }, "Open");
		t.Chest.AddClip(new AnimationClip { name = "Close", length = 1 }, "Close");
		t.TouchToOpen = Add<UILabel>(w, "TouchToOpen").gameObject;
		t.TreasureTween = Add<TweenScale>(w, "Treasure");
		// The tween ends at unit scale after 0.3 seconds.
		t.TreasureTween.to = Vector3.one;
		t.TreasureTween.duration = 0.3f;
		// The tween's own object becomes the Treasure object, parent of the quantity label and
		// icon added next.
		t.Treasure = t.TreasureTween.gameObject;
		t.TreasureQuantity = Add<UILabel>(t.Treasure, "Quantity");
		t.TreasureIcon = Add<UISprite>(t.Treasure, "Icon");
		t.ChestLight = Add<UISprite>(w, "Light").gameObject;
		t.KeySprite = Add<UISprite>(w, "KeyIcon");
		t.Keys = Add<UILabel>(w, "Keys");
		t.UseButton = Add<UISprite>(w, "Use").gameObject;
		t.CashButton = Add<UISprite>(w, "Cash").gameObject;

		s.ScoreWindow = s.GUI.ScoreWindow = Window<WindowScore>(gui, "Score");
		w = s.ScoreWindow.gameObject;
		s.ScoreWindow.Score = Add<UILabel>(w, "Score");
		s.ScoreWindow.Gears = Add<UILabel>(w, "Gears");
		s.ScoreWindow.Multi = Add<UILabel>(w, "Multi");
		s.ScoreWindow.Result = Add<UISprite>(w, "Result");

		w = Panel(gui, "Shop");
		ShopWindow shop = s.GUI.ShopWindow = w.AddComponent<ShopWindow>();
		shop.BaseColumn = Panel(w, "Base");
		// Chained: w moves to the Selected column, so the title, description and price below go
		// under it.
		shop.SelectedColumn = w = Panel(w, "Selected");
		shop.Title = Add<UILabel>(w, "Title");
		shop.Description = Add<UILabel>(w, "Description");
		// The cost label is nested inside a Price sprite.
		shop.Cost = Add<UILabel>(Add<UISprite>(w, "Price").gameObject, "Cost");

		w = Panel(gui, "Talents");
		TalentsWindow talents = s.GUI.TalentsWindow = w.AddComponent<TalentsWindow>();
		talents.Table = Grid(w);
		// The row template is built under the inactive Prefabs object rather than inside the
		// window; the window keeps only its game object as TalentBtn.
		TalentButton row = Add<UISprite>(s.Prefabs, "TalentButton").gameObject.AddComponent<TalentButton>();
		row.TalentName = Add<UILabel>(row.gameObject, "Name");
		row.IconSprite = Add<UISprite>(row.gameObject, "Icon");
		row.Slider = Add<UISlider>(row.gameObject, "Slider");
		talents.TalentBtn = row.gameObject;
		talents.B = Panel(w, "B");
		// Chained again: w becomes panel A, which holds the icon, texts and buy button below.
		talents.A = w = Panel(w, "A");
		talents.Sprite = Add<UISprite>(w, "Icon");
		talents.Title = Add<UILabel>(w, "Title");
		talents.Description = Add<UILabel>(w, "Description");
		talents.Cost = Add<UILabel>(w, "Cost");
		talents.Coin = Add<UISprite>(w, "Coin");
		talents.BuyButton = Add<UISprite>(w, "Buy");
		talents.BuyButton.gameObject.AddComponent<UIButton>();

		w = Panel(gui, "Taunts");
		TauntsWindow taunts = s.GUI.TauntsWindow = w.AddComponent<TauntsWindow>();
		taunts.Table = Grid(w);
		TauntButton taunt = Add<UISprite>(s.Prefabs, "TauntButton").gameObject.AddComponent<TauntButton>();
		taunt.Title = Add<UILabel>(taunt.gameObject, "Title");
		taunt.Check = Add<UISprite>(taunt.gameObject, "Check");
		// The check mark starts hidden.
		taunt.Check.enabled = false;
		taunts.TauntBtn = taunt.gameObject;
		taunts.Mesh = Add<SkinnedMeshRenderer>(w, "Jack");
		// The Animator goes on a child named Model under the mesh object.
		taunts.MeshAnimator = Add<Animator>(taunts.Mesh.gameObject, "Model");
		taunts.BaseColumn = Panel(w, "Base");
		taunts.SelectedColumn = w = Panel(w, "Selected");
		taunts.Title = Add<UILabel>(w, "Title");
		taunts.Cost = Add<UILabel>(w, "Cost");
		// Buy and Equip are plain panels, each closed at first.
		taunts.BuyButton = Panel(w, "Buy");
		taunts.EquipButton = Panel(w, "Equip");

		// Starts closed; ShowScorePanel opens it once NextRewardDate has passed.
		s.GUI.GratisWindow = Panel(gui, "Gratis").AddComponent<GratisWindow>();

		// Switching on runs Awake on GameManager and on each child that is itself active; the
		// windows made with Window stay asleep until opened.
		s.Manager.SetActive(true);

		GameObject camera = new GameObject("Camera");
		// Added while inactive and then switched on, so its Awake stores Instance and the default
		// offset and zoom at activation. Its LateUpdate follows GameManager.Player, which
		// GameManager's Awake has set by now.
		camera.SetActive(false);
		camera.AddComponent<PlatformCamera>();
		camera.SetActive(true);
		return s;
	}

	/// <summary>
	/// A pickup of the level, awake and started, a little ahead of the player.
	/// </summary>
	public Collectable Pickup(int itemType)
	{
		GameObject go = new GameObject("Collectable");
		go.SetActive(false);
		go.layer = 16;
		go.AddComponent<SphereCollider>().isTrigger = true;
		Collectable c = go.AddComponent<Collectable>();
		// Uses the table loaded in Build; itemType passes through unchanged (Program labels
		// Pickup(0) as a gear and Pickup(2) as a key).
		c.Collectables = Items;
		c.ItemType = itemType;
		c._Sprite = Add<SpriteRenderer>(go, "Sprite");
		// A named empty sprite, so the renderer is not left without one.
		c._Sprite.sprite = new Sprite { name = "Blank" };
		Animation idle = c._Sprite.gameObject.AddComponent<Animation>();
		idle.AddClip(new AnimationClip { name = "Rotate", length = 1 }, "Rotate");
		idle.AddClip(new AnimationClip { name = "Bounce", length = 1 }, "Bounce");
		// One unit along +x, the way JKController runs (x grows by speed each frame), so the
		// pickup lies just ahead of the player.
		go.transform.position = Jack.CachedTransform.position + Vector3.right;
		go.SetActive(true);
		// Runs one 0.02 s engine frame before returning, so the collectable has been through a
		// frame before the caller sends it messages.
		EngineHost.Frame(0.02f);
		return c;
	}

	/// <summary>
	/// Creates a child named name under parent and puts one T on it. The child follows the parent's
	/// active state in the hierarchy, so under an inactive parent the component does not wake yet.
	/// </summary>
	public static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// An Add whose object is then switched off. Under the still-inactive manager, the window does
	/// not wake before that.
	/// </summary>
	private static T Window<T>(GameObject parent, string name) where T : Component, new()
	{
		T window = Add<T>(parent, name);
		window.gameObject.SetActive(false);
		return window;
	}

	// An interface panel, closed until opened.
	private static GameObject Panel(GameObject parent, string name)
	{
		return Window<UIPanel>(parent, name).gameObject;
	}

	// A scroll view holding the table: its rows anchor to the window.
	private static UITable Grid(GameObject window)
	{
		// The view panel is made with Add, not Panel, so it stays active inside its window.
		GameObject view = Add<UIPanel>(window, "View").gameObject;
		view.AddComponent<UIScrollView>();
		return Add<UITable>(view, "Table");
	}

	// Active in the scene: its Start adds the talent, then its first check switches it off.
	private static T PowerUp<T>(GameObject player, string name, string talent) where T : PowerUp, new()
	{
		// Improvable and Talent are set while the player is still under the inactive manager, so
		// they are in place before the power-up wakes and starts.
		T p = Add<T>(player, name);
		p.Improvable = true;
		p.Talent = talent;
		return p;
	}
}
