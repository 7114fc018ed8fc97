using Melmetra.GearJackBH;
using UnityEngine;

// The core's jobs in a run through the engine's messages, then the rules of the run they rest on.
// Level objects read their fields from Start on, so most are set up awake, before the next frame.
public class CoreTests
{
	private MainScene scene = World.New();

	private JKController Jack { get { return scene.Jack; } }

	private Vector3 At { get { return Jack.CachedTransform.position; } }

	private string Anim { get { return Jack.Animator.CurrentState; } }

	private static GameState State { get { return GameManager.Instance.CurrentState; } }

	private static int Stat(string name, StatsType type = StatsType.Current)
	{
		return SaveSystem.Stats.Get(name, type);
	}

	private static void Run(float seconds, float step = 0.02f)
	{
		for (float t = step / 2; t < seconds; t += step)
			EngineHost.Frame(step);
	}

	private static T New<T>() where T : Component, new()
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	private static Animation Clips(GameObject go, string name)
	{
		Animation a = go.AddComponent<Animation>();
		a.AddClip(a.clip = new AnimationClip { name = name, length = 1 }, name);
		return a;
	}

	private static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.2f, actual.ToString());
	}

	private void Send(Component c, string message = "OnTriggerEnter")
	{
		c.SendMessage(message, scene.PlayerCollider);
	}

	private void Play()
	{
		GameManager.Instance.RestartGame(false, 0, true);
		Run(0.1f);
	}

	private string Sound()
	{
		return scene.Game.audio.Played[scene.Game.audio.Played.Count - 1].name;
	}

	private DeathTrigger Trap()
	{
		DeathTrigger trap = New<DeathTrigger>();
		trap.gameObject.AddComponent<BoxCollider>();
		return trap;
	}

	// The player is dead; the state becomes Death once the trap's time is over.
	private void DeathAfter(float time, string death = "Normal")
	{
		Assert.True(!Jack.Alive && Anim == "Death" + death);
		Run(time - 0.1f);
		Assert.Equal(GameState.Playing, State);
		Run(0.2f);
		Assert.Equal(GameState.Death, State);
	}

	private class Marker : MonoBehaviour
	{
		public static GameObject Last;
		private void Awake() { Last = gameObject; }
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DeathTriggerKillsAsTriggerOrSolid(bool solid)
	{
		Play();
		DeathTrigger trap = Trap();
		trap.IsSolid = solid;
		trap.Death = DeathType.Bridge;
		trap.ResetTime = 1;
		trap.Offset = Vector3.up;
		trap.DeathPrefab = MainScene.Add<Marker>(scene.Prefabs, "Splash").gameObject;
		Marker.Last = null;
		Run(0.02f);
		Assert.Equal(!solid, trap.collider.isTrigger);
		if (solid)
			trap.SendMessage("OnCollisionEnter", new Collision(Jack.gameObject));
		else
			Send(trap);
		if (!solid)
			Near(At + Vector3.up, Marker.Last.transform.position);
		DeathAfter(1, "Bridge");
	}

	[Fact]
	public void WormTrapBitesThenIdles()
	{
		Play();
		WormTrap worm = New<WormTrap>();
		worm.Target = Clips(worm.gameObject, "Triggered");
		worm.Target.AddClip(new AnimationClip { name = "Idle", length = 1 }, "Idle");
		Run(0.02f);
		Send(worm);
		Assert.True(worm.Target.IsPlaying("Triggered"));
		Assert.Equal("Worm", Sound());
		Run(1);
		Assert.True(worm.Target.IsPlaying("Idle"));
		DeathAfter(1);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DeathZoneKillsWhoDoesNotRollAndCountsTunnels(bool rolling)
	{
		Play();
		DeathZone tunnel = New<DeathZone>();
		GameManager.Input.SendMessage("OnPress", rolling);
		Send(tunnel);
		Run(0.5f);
		Send(tunnel, "OnTriggerExit");
		Assert.Equal(1, Stat("tunnels"));
		Assert.Equal(rolling ? 0 : 1, Stat("tunnel_deaths"));
		Assert.Equal(rolling, Jack.Alive);
		if (!rolling)
			DeathAfter(1.5f);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SneakZoneSetsOffItsMonsterUnlessSneaking(bool sneaking)
	{
		Play();
		DeathTrigger monster = Trap();
		monster.Death = DeathType.Monster;
		monster.gameObject.SetActive(false);
		SneakZone z = New<SneakZone>();
		z.Death = DeathType.Monster;
		z.Target = Clips(monster.gameObject, "Attack");
		z.ActiveAnimation = z.FinalIdleAnimation = string.Empty;
		z.TriggeredAnimation = "Attack";
		z.Signal = new GameObject("Signal");
		Run(0.02f);
		GameManager.Input.SendMessage("OnPress", sneaking);
		Send(z);
		Run(0.3f);
		Assert.Equal(sneaking, z.Signal.activeSelf);
		Assert.Equal(!sneaking, monster.gameObject.activeSelf && z.Target.IsPlaying("Attack"));
		Assert.Equal(sneaking ? 0 : 1, Stat("w_monsters"));
		if (sneaking)
			return;
		Send(monster);
		DeathAfter(2, "Monster");
	}

	private void Take(int item)
	{
		Collectable c = scene.Pickup(item);
		Send(c);
		Assert.False(c.gameObject.activeSelf);
	}

	[Fact]
	public void PickupsDoTheirActions()
	{
		Play();
		Take(6);
		Take(0);
		Assert.Equal(2, GameManager.Score.Gears);
		Assert.Equal("Item", Sound());
		Take(1);
		Take(2);
		Assert.Equal(1m, Unibiller.GetCurrencyBalance("stars"));
		Assert.Equal(1, SaveSystem.Inventory.GetItem("keys"));
		Take(4);
		Take(5);
		Take(7);
		Assert.True(Jack.Magnet.IsEnabled && Jack.Shield.IsEnabled && Jack.GearDoubler.IsEnabled && Jack.MeterDoubler.IsEnabled);
		Take(3);
		Assert.Equal("Desert", GameManager.CurrentLevel.Name);
		Assert.Equal(1, Stat("rifts", StatsType.SpentInGame));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	public void PowerUpSwitchesOffAfterItsDurationAndTalent(int level)
	{
		float duration = 15 + GameManager.DB.RefreshTalent("t_magnet", level).Value;
		Run(0.02f);
		Jack.EnableMagnet();
		Run(duration - 0.5f, 0.1f);
		Assert.True(Jack.Magnet.IsEnabled);
		Run(1.6f, 0.1f);
		Assert.False(Jack.Magnet.IsEnabled || Jack.Magnet.gameObject.activeSelf);
	}

	[Fact]
	public void MagnetPullsGearsToThePlayer()
	{
		Jack.EnableMagnet();
		Collectable gear = scene.Pickup(0);
		gear.transform.position = At + new Vector3(3, 2, 0);
		Jack.Magnet.SendMessage("OnTriggerEnter", gear.collider);
		Assert.Equal(10, gear.gameObject.layer);
		Run(1);
		Assert.True(gear.rigidbody.isKinematic);
		Near(At + new Vector3(0, 0.5f, 0), gear.transform.position);
	}

	[Fact]
	public void TrickCarriesThePlayerAlongItsPathWithASlowDown()
	{
		Play();
		Trick trick = New<Trick>();
		trick.Sprite = new GameObject("Arrow");
		trick.SlowDown = 0.5f;
		Vector3 start = At;
		trick.Path = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			trick.Path[i] = new GameObject("Point").transform;
			trick.Path[i].position = start + new Vector3(2 * i, 3, 0);
		}
		Send(trick);
		Assert.True(Jack.Trick);
		Assert.Equal("Trick", Anim);
		Run(0.3f);
		Assert.Equal(0.5f, Time.timeScale);
		Run(1.25f);
		Assert.False(Jack.Trick);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Falling", Anim);
		Near(start + new Vector3(4, 3, 0), At);
		Run(0.5f);
		Assert.True(At.y > start.y + 2);
		Run(2);
		Assert.Equal(start.y, At.y);
		Assert.Equal("Run", Anim);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void RidesHandThePlayerBackWhenTheirClipEnds(bool cart)
	{
		Play();
		AudioSource audio = New<AudioSource>();
		GameObject ride = audio.gameObject;
		Transform anchor = new GameObject("Anchor").transform;
		dynamic r = cart ? ride.AddComponent<CartSliding>() : (object)ride.AddComponent<TrickSliding>();
		r.Anim = Clips(ride, "Slide");
		r.Anchor = anchor;
		r.Sprite = new GameObject("Arrow");
		if (!cart)
			r.AnimName = r.StatsName = "Slide";
		Run(0.02f);
		SuitController suit = Jack.SuitController;
		Assert.Equal("Jack", suit.Jack.sharedMesh.name);
		Send(audio);
		Assert.Equal(anchor, Jack.CachedTransform.parent);
		Assert.Equal(cart ? "CartSliding" : "Sliding", Anim);
		Assert.Equal(!cart, suit.Ball.activeSelf && !suit.Jack.gameObject.activeSelf);
		Assert.Equal(cart, audio.isPlaying);
		Run(0.9f);
		Assert.Equal(anchor, Jack.CachedTransform.parent);
		Run(0.2f);
		Assert.Null(Jack.CachedTransform.parent);
		Assert.True(Jack.enabled && suit.Jack.gameObject.activeSelf && !suit.Ball.activeSelf && !audio.isPlaying);
		Assert.Equal("Run", Anim);
	}

	[Theory]
	[InlineData(TriggerAction.Normal, TriggerOn.Enter)]
	[InlineData(TriggerAction.Deactivate, TriggerOn.Exit)]
	[InlineData(TriggerAction.Animate, TriggerOn.Touch)]
	[InlineData(TriggerAction.Normal, TriggerOn.OnLoaded)]
	public void SmartTriggerActsOnItsOwnMessageOnly(TriggerAction action, TriggerOn on)
	{
		SmartTrigger t = New<SmartTrigger>();
		t.Action = action;
		t.TriggerOn = on;
		t.GameObjectTarget = new GameObject("Door");
		t.GameObjectTarget.SetActive(action == TriggerAction.Deactivate);
		t.AnimationTarget = Clips(new GameObject("Lift"), "Open");
		t.PlaySound = t.SetStat = true;
		t.StatName = "doors";
		string[] messages = { null, "OnTriggerEnter", "OnTriggerExit", "OnClick" };
		foreach (string m in messages)
			if (m != null && m != messages[(int)on])
				Send(t, m);
		Run(0.02f);
		if (on != TriggerOn.OnLoaded)
		{
			Assert.Equal(0, Stat("doors", StatsType.Highest));
			Send(t, messages[(int)on]);
		}
		Assert.Equal(1, Stat("doors", StatsType.Highest));
		Assert.Equal("Impact", Sound());
		Assert.Equal(action == TriggerAction.Normal, t.GameObjectTarget.activeSelf);
		Assert.Equal(action == TriggerAction.Animate, t.AnimationTarget.IsPlaying("Open"));
	}

	[Fact]
	public void TalentTriggerFiresByItsTalentsChance()
	{
		TalentTrigger t = New<TalentTrigger>();
		t.TalentName = "t_magnet";
		t.GameObjectTarget = t.gameObject;
		t.SetStat = true;
		t.StatName = "bonus";
		for (int i = 0; i < 400; i++)
		{
			if (i == 100)
			{
				Assert.Equal(0, Stat("bonus", StatsType.Highest));
				SaveSystem.Talents.AddTalent("t_magnet", 3);
				GameManager.DB.RefreshTalent("t_magnet", 3);
			}
			Send(t);
		}
		// value 6: fires on 7 rolls of 100
		Assert.InRange(Stat("bonus", StatsType.Highest), 8, 40);
	}

	[Fact]
	public void SoundAndAnimationTriggersPlayForThePlayer()
	{
		PlayAudioOnTrigger quake = New<PlayAudioOnTrigger>();
		quake.Effect = SoundEffect.Quake;
		quake.Delay = 0.5f;
		GameObject go = quake.gameObject;
		go.AddComponent<PlayAudioOnTrigger>().Audio = new AudioClip { name = "Bell" };
		PlayAnimationOnTrigger swing = go.AddComponent<PlayAnimationOnTrigger>();
		swing.anim = Clips(go, "Swing");
		swing.animName = string.Empty;
		swing.speed = 2;
		PlayAnimationOnTrigger wave = go.AddComponent<PlayAnimationOnTrigger>();
		wave.mecanim = true;
		wave.stateName = "Wave";
		wave._animator = go.AddComponent<Animator>();
		Run(0.02f);
		Send(quake);
		Assert.True(swing.anim.IsPlaying("Swing"));
		Assert.Equal("Wave", wave._animator.CurrentState);
		Run(0.02f);
		Assert.Equal("Bell", Sound());
		Run(0.6f);
		Assert.Equal("Quake", Sound());
		Assert.False(swing.anim.IsPlaying("Swing"));
		SaveSystem.Settings.AudioEnabled = false;
		Send(quake);
		Run(0.6f);
		Assert.Equal(2, scene.Game.audio.Played.Count);
	}

	// Built the scene's way: its Awake reads the zones.
	private TrapsActivator ZoneTraps()
	{
		GameObject go = new GameObject("Traps");
		go.SetActive(false);
		TrapsActivator t = go.AddComponent<TrapsActivator>();
		t.Jungle = new GameObject("Vines");
		t.Desert = new GameObject("Sand");
		t.Jungle.SetActive(false);
		t.Desert.SetActive(false);
		go.SetActive(true);
		return t;
	}

	[Fact]
	public void TeleportGoesToAnotherZoneAndSetsThePlayerUp()
	{
		Play();
		Assert.True(ZoneTraps().Jungle.activeSelf);
		New<SetupPlayerOnLoad>();
		Run(1);
		scene.Hud.SendMessage("OnClick");
		Assert.Equal(GameState.Playing, State);
		Assert.Equal("Desert", GameManager.CurrentLevel.Name);
		TrapsActivator traps = ZoneTraps();
		Assert.True(traps.Desert.activeSelf && !traps.Jungle.activeSelf);
		Vector3 start = GameManager.Instance.StartPosition;
		Assert.Equal(start, At);
		EngineHost.Frame(0.1f);
		Assert.Equal(Jack.MAX_RUN_SPEED * 0.1f, At.x - start.x, 3);
	}

	[Fact]
	public void VisibilityAndForceTriggers()
	{
		VolcanSprout v = New<VolcanSprout>();
		GameObject go = v.gameObject;
		v.Particles = go.AddComponent<ParticleSystem>();
		v.Collider = go.AddComponent<BoxCollider>();
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		go.AddComponent<OnRendererVisibility>().EnableGravity = true;
		go.AddComponent<RollingStoneForce>();
		Press press = New<Press>();
		press.Speed = 2;
		Animation close = Clips(press.gameObject, "Press-Close");
		AudioSource audio = press.gameObject.AddComponent<AudioSource>();
		go.SendMessage("OnBecameVisible");
		Assert.True(body.useGravity);
		Run(1.1f);
		Assert.True(v.Particles.isPlaying && v.Collider.enabled);
		Assert.Equal("LavaSprouts", Sound());
		Run(3);
		Assert.False(v.Particles.isPlaying || v.Collider.enabled);
		Assert.Equal("(5.0, -0.5, 0.0)", body.velocity.ToString());
		go.SendMessage("OnBecameInvisible");
		Assert.False(go.activeSelf);

		Assert.Equal(2f, close["Press-Close"].speed);
		press.SendMessage("PlaySound");
		Assert.True(audio.isPlaying);
		press.SendMessage("OnBecameInvisible");
		Assert.False(press.enabled);
		press.SendMessage("OnBecameVisible");
		Assert.True(press.enabled);
	}

	[Fact]
	public void CameraShakesZoomsAndResetsOnItsTriggers()
	{
		PlatformCamera cam = PlatformCamera.Instance;
		Vector3 offset = cam.Offset;
		float zoom = cam.Zoom;
		ShakeTrigger shake = New<ShakeTrigger>();
		shake.Power = new Vector3(0.5f, 0.5f, 0);
		shake.Duration = 1;
		ZoomTrigger z = shake.gameObject.AddComponent<ZoomTrigger>();
		z.Offset = new Vector3(0, 1, -6);
		z.Zoom = 8;
		z.Speed = 10;
		z.Delay = 0.5f;
		Send(shake);
		Assert.Equal("Quake", Sound());
		Run(0.2f);
		Vector3 d = cam.transform.position - At - offset;
		Assert.True(Mathf.Abs(d.x) <= 0.5f && Mathf.Abs(d.y) <= 0.5f && d.z == 0 && d.magnitude > 0);
		Assert.Equal(offset, cam.Offset);
		Run(1);
		Near(z.Offset, cam.Offset);
		Assert.Equal(8f, cam.Zoom);
		Near(At + z.Offset, cam.transform.position);
		Send(New<ResetZoomTrigger>());
		Run(1);
		Near(offset, cam.Offset);
		Assert.Equal(zoom, cam.Zoom);
	}

	[Fact]
	public void HudShowsScoreOfDistanceTimesMultiGearsStatsTipsAndIcon()
	{
		Jack.EnableMeterDoubler();
		Play();
		Run(2);
		int expected = (int)((At.x - GameManager.Instance.StartPosition.x) * 2);
		Assert.InRange(GameManager.Score.Score, expected - 1, expected);
		Assert.Equal(GameManager.Score.Score.ToString(), scene.Hud.Score.text);
		GameManager.Score.AddGears(3);
		Assert.Equal("3", scene.Hud.Gears.text);

		SaveSystem.Stats.Add("tricks", 42, StatsType.Achievements);
		GameObject go = new GameObject("Labels");
		go.SetActive(false);
		StatLabel stat = go.AddComponent<StatLabel>();
		stat.LocKey = "stat_tricks";
		stat.StatsName = "tricks";
		stat.Label = MainScene.Add<UILabel>(go, "Stat");
		UILabel tip = go.AddComponent<UILabel>();
		go.AddComponent<TipsLabel>();
		AdaptIcon icon = go.AddComponent<AdaptIcon>();
		icon.AndroidSprite = "RollButton";
		icon.Sprite = MainScene.Add<UISprite>(go, "Icon");
		go.SetActive(true);
		Assert.Equal("Tricks: 000042", stat.Label.text);
		Assert.Contains(tip.text, new[] { Localization.Get("tips0"), Localization.Get("tips1"), Localization.Get("tips2") });
		Assert.Equal("RollButton", icon.Sprite.spriteName);
		Assert.Equal(new Vector3(0, 15, 0), icon.Sprite.transform.localPosition);
	}

	[Fact]
	public void ShieldTakesOneHitSavedRunGoesOnOverKeepsGearsAndBest()
	{
		SaveSystem.Stats.Add("score", 50, StatsType.Highest);
		Play();
		Jack.EnableShield();
		DeathTrigger trap = Trap();
		Run(0.02f);
		Send(trap);
		Assert.True(Jack.Alive);
		Assert.False(Jack.Immortal || Jack.Shield.gameObject.activeSelf);
		Send(trap);
		DeathAfter(2);
		GameManager.Instance.ChangeGameState(GameState.Saved);
		Assert.True(Jack.Alive && State == GameState.Playing && Anim == "Run");
		float x = At.x;
		Run(0.5f);
		Assert.True(At.x > x);

		ScoreManager score = GameManager.Score;
		score.AddGears(7);
		score.Score = 60;
		Assert.True(score.IsNewRecord);
		GameManager.Instance.ChangeGameState(GameState.Over);
		Assert.Equal(7m, Unibiller.GetCurrencyBalance("gears"));
		Assert.Equal(60, Stat("score", StatsType.Highest));

		GameManager.Instance.RestartGame(false, 0.5f, false);
		Run(0.4f);
		Assert.Equal(GameState.Over, State);
		Run(0.2f);
		Assert.Equal(GameState.Idle, State);
		Assert.Equal("0 0", scene.Hud.Score.text + " " + scene.Hud.Gears.text);
		Assert.Equal(GameManager.Instance.StartPosition, At);
		Assert.False(score.IsNewRecord);
	}
}
