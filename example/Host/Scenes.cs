// Example host: does the engine's part (builds the scenes, runs frames, reads typed commands)
using System.Collections.Generic;
using MainScene;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The two scenes as an editor would have saved them: objects, the fields set on their components,
// prefabs and the buttons' click listeners. Positions are in canvas units: 1280 x 720 with the
// origin at the centre, so a UI object at (x, y) under the canvas is at the screen point
// (640 + x, 360 + y).
public static class Scenes
{
	/// <summary>
	/// Both names have to be registered before Program loads "Loading", and "MainScene" has to
	/// match the name set on MainSceneInit below.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene("Loading", Loading);
		EngineHost.RegisterScene("MainScene", Game);
	}

	/// <summary>
	/// Builds one object carrying the loader components, plus a Start button at the root whose
	/// click calls init.Jump.
	/// </summary>
	static void Loading()
	{
		GameObject loading = new GameObject("Loading");
		loading.AddComponent<ReadCacheTexture2D>();
		MainSceneInit init = loading.AddComponent<MainSceneInit>();
		init.MainScene = "MainScene";
		loading.AddComponent<NoLoadingThenLoading.NLTL>().CheckList = new GameObject[0];
		loading.AddComponent<FenreRix.Init>();
		// The button has no parent, so its command path is just "Start" and its label is
		// "Start/Text".
		Label("Text", Btn("Start", null, 0, 0, 200, 60, init.Jump).transform, 0, 0, "Start");
	}

	public static void Game()
	{
		new GameObject("Context").AddComponent<MainContextRoot>();

		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 1, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFil>();

		LoadingStaticTexture background = new GameObject("Background").AddComponent<LoadingStaticTexture>();
		background.TexturePackage = "Background";
		background.transform.position = new Vector3(0, 0, 10);

		// The figures: hero, ghost and partners (a partner's living and dead figure).
		Transform figures = new GameObject("Figures").transform;
		// Under "Figures" a figure's SpriteAnimator Name is its own name, here "Hero"; under any
		// other parent it becomes "parent/name".
		Figure("Hero", figures, -3, "hero");
		// GhostHeroAttack.Run does nothing unless such a component exists, so the ghost figure
		// carries it.
		Figure("Ghost", figures, -4, "ghost").AddComponent<GhostHeroAttack>();
		GameObject partners = new GameObject("Partners");
		partners.transform.SetParent(figures, false);
		partners.AddComponent<PartnersView>();
		foreach (string id in new[] { "13101", "13102", "13103" })
		{
			PartnerAnim anim = new GameObject(id).AddComponent<PartnerAnim>();
			anim.transform.SetParent(partners.transform, false);
			anim.id = id;
			// childCount is read after the partner has joined Partners, so the first partner sits
			// at x -6, the second at -7 and the third at -8. Its living and dead figures share
			// that x and get Names such as "13101/Figure" and "13101/Dead".
			anim.Figure = Figure("Figure", anim.transform, -5 - partners.transform.childCount, id);
			anim.DeathFigure = Figure("Dead", anim.transform, -5 - partners.transform.childCount, id);
			anim.Figure.SetActive(false);
			anim.DeathFigure.SetActive(false);
		}

		new GameObject("ExecuteQueues").AddComponent<ExecuteQueues>();
		// One coin burst is kept as a template and two more go in the scene. BOOM activates an
		// effect and destroys it after LifeTime, so the scene ones wait inactive until used.
		GameObject coins = EngineHost.Prefab(() => new GameObject("Coins").AddComponent<CopperEffect>().gameObject);
		CopperEffect monsterCoins = new GameObject("Coins").AddComponent<CopperEffect>();
		CopperEffect rewardCoins = new GameObject("Coins").AddComponent<CopperEffect>();
		monsterCoins.gameObject.SetActive(false);
		rewardCoins.gameObject.SetActive(false);

		// With no parent the canvas is a scene root, so every UI path starts with "Canvas/".
		Transform canvas = Ui("Canvas", null, 0, 0, 1280, 720).transform;

		// Taps on the battle area hit the monster; drags on the strip below move the camera.
		Picture("Battle", canvas, 0, 180, 1280, 360).gameObject.AddComponent<ClickEvent>();
		// The strip spans canvas y -40 to 0, which is screen y 320 to 360, and it is given the
		// camera object built above.
		TouchMoveCamera drag = Picture("Drag", canvas, 0, -20, 1280, 40).gameObject.AddComponent<TouchMoveCamera>();
		drag.CameraObj = camera;
		drag.LockAxis = TouchMoveCamera.Axis.X;
		drag.MaxMove = 8;
		// At (-540, 60) the joystick's centre is the screen point (100, 420). The knob starts at
		// that centre.
		JoysticModules joystick = Picture("Joystick", canvas, -540, 60, 120, 120).gameObject.AddComponent<JoysticModules>();
		joystick.MoveImage = Picture("Knob", joystick.transform, 0, 0, 60, 60);
		joystick.Radius = 60;
		joystick.TriggerRadius = 10;

		// Placed at (0, 170), the same as MonsterPos below.
		GameObject monster = Ui("Monster", canvas, 0, 170, 240, 240);
		monster.AddComponent<Animator>();
		MonsterView mv = monster.AddComponent<MonsterView>();
		// The monster figure gets one strip group per id.
		Figure("Figure", monster.transform, 0, "12101", "12103", "12104", "12105", "12106", "12107", "12108",
			"12109", "12110", "12111", "12112", "12113", "12114", "12115");
		mv.BossName = Label("Name", monster.transform, 0, 140);
		mv.Checkpoint = Label("Checkpoint", monster.transform, 0, 115);
		mv.Hp = Picture("Hp", monster.transform, 0, -130, 240, 20);
		mv.Hp_Text = Label("Hp_Text", monster.transform, 0, -130);
		// Both boss buttons share one place and start hidden.
		mv.challengeBossButton = Btn("ChallengeBoss", monster.transform, 200, 115, 120, 40);
		mv.outChallengeBossButton = Btn("LeaveBoss", monster.transform, 200, 115, 120, 40);
		mv.challengeBossButton.gameObject.SetActive(false);
		mv.outChallengeBossButton.gameObject.SetActive(false);
		mv.CopperBOOM = monsterCoins;
		mv.CopperBOOMPrefab = coins;
		mv.MonsterSize = Vector3.one;
		mv.MonsterPos = new Vector3(0, 170, 0);
		mv.BossSize = new Vector3(1.5f, 1.5f, 1);
		mv.BossPos = new Vector3(0, 190, 0);

		ShowCountdown countdown = Ui("Countdown", canvas, 0, 290, 300, 30).AddComponent<ShowCountdown>();
		countdown.Key = "BOSS";
		countdown.Bar = Picture("Bar", countdown.transform, 0, 0, 300, 20);
		countdown.TimeText = Label("Time", countdown.transform, 0, 0);

		ShowBigCheckpointView stage = Ui("Stage", canvas, 0, 330, 300, 60).AddComponent<ShowBigCheckpointView>();
		stage.ShowCheckpoint = Label("Number", stage.transform, 40, 0);
		stage.BackgroundIcon = Icon("Icon", stage.transform, -60, 0);
		stage.BackgroundIcon.TexturePackage = "BackgroundIcon";
		stage.Background = background;
		// The mask is a child of the canvas, not of Stage, and covers the whole 1280 x 720; it
		// starts hidden.
		stage.UIMask = Picture("Mask", canvas, 0, 0, 1280, 720).gameObject;
		stage.UIMask.SetActive(false);

		InfoView info = Ui("Info", canvas, 0, -90, 1280, 40).AddComponent<InfoView>();
		info.AveDPSText = Label("DPS", info.transform, -400, 0);
		info.Left = Label("Left", info.transform, 0, 0);
		info.Icon = Picture("Icon", info.transform, 300, 0, 30, 30);
		info.Right = Label("Right", info.transform, 400, 0);
		string[] modes = { "HeroDPS", "SumPDPS", "QuakeBuff", "Props", "AveDPS" };
		for (int i = 0; i < modes.Length; i++)
		{
			// Takes a copy for each pass, because the loop variable i is a single variable for the
			// whole loop and would read 5 in every lambda. The buttons go at x -560 to -160.
			int mode = i;
			Btn(modes[i], info.transform, -560 + 100 * i, 25, 90, 20, () => info.SwitchShow(mode));
		}

		// The quick-use skill buttons, paired with the skills in config order.
		Transform bar = Ui("SkillBar", canvas, 0, 40, 700, 80).transform;
		// Makes seven buttons at x -300 to 300, all named Skill, so their paths run from
		// "Canvas/SkillBar/Skill" through "Skill#2" to "Skill#7".
		for (int i = 0; i < 7; i++)
		{
			Button b = Btn("Skill", bar, -300 + 100 * i, 0, 80, 80);
			// The texture loader is pointed at the button's own Image.
			b.gameObject.AddComponent<LoadingUITexture>().UISprite = b.GetComponent<Image>();
			SkillButtonUI sb = b.gameObject.AddComponent<SkillButtonUI>();
			sb.ETA = Picture("ETA", b.transform, 0, 0, 80, 80);
			sb.CDText = Label("CD", b.transform, 0, 0);
		}

		Button reward = Btn("RandomReward", canvas, 760, 200, 80, 80);
		RandomRewardView rr = reward.gameObject.AddComponent<RandomRewardView>();
		reward.onClick.AddListener(rr.OnClick);
		rr.num = 4;
		rr.speed = 1;
		rr.Pos = new Vector3(300, 200, 0);
		rr.MoveStrength = new Vector3(80, 60, 0);
		rr.CopperBOOM = rewardCoins;
		rr.CopperBOOMPrefab = coins;

		// The panels, one shown at a time, and their tabs.
		Transform tabs = Ui("Tabs", canvas, 0, -125, 1280, 40).transform;
		// Only the hero panel starts shown; Panel moves each of the others 1000 units down.
		GameObject hero = Panel("Hero", canvas, true);
		GameObject heroList = List("List", hero.transform);
		GameObject upgrade = Ui("Upgrade", heroList.transform, 0, 0, 600, 100);
		UpdateHeroView uhv = upgrade.AddComponent<UpdateHeroView>();
		uhv.Name = Label("Name", upgrade.transform, -200, 30);
		uhv.Herolevel = Label("Level", upgrade.transform, -50, 30);
		uhv.HeroDPS = Label("DPS", upgrade.transform, -200, 0);
		uhv.HeroNextDPS = Label("NextDPS", upgrade.transform, -200, -30);
		// The price label is a child of the button, so its path ends in "LevelUp/Price".
		uhv.button = Btn("LevelUp", upgrade.transform, 220, 0, 120, 60, uhv.OnClick);
		uhv.Price = Label("Price", uhv.button.transform, 0, 0);
		// The two bulk buttons sit at y 100 and -100 relative to the row.
		uhv.mult_up_10 = Mult("Up10", upgrade.transform, 100);
		uhv.mult_up_100 = Mult("Up100", upgrade.transform, -100);
		HeroSkillView skills = heroList.AddComponent<HeroSkillView>();
		skills.SkillButton = bar.gameObject;
		// The lambda builds the row with no parent, as a template kept apart from the canvas; the
		// view gets only the returned object.
		skills.HeroSkillUIPrefab = EngineHost.Prefab(() =>
		{
			GameObject row = Ui("Skill", null, 0, 0, 600, 100);
			HeroSkillUI ui = row.AddComponent<HeroSkillUI>();
			ui.Icon = Icon("Icon", row.transform, -250, 0);
			// The Info button has the icon's place and size, so it covers the icon.
			Btn("Info", row.transform, -250, 0, 80, 80, ui.ShowSkillInfo);
			ui.Name = Label("Name", row.transform, -100, 30);
			ui.Level_Dic = Label("Level_Dic", row.transform, 40, 30, "Lv");
			ui.Level = Label("Level", row.transform, 80, 30);
			ui.Dic = Label("Dic", row.transform, -100, 0);
			ui.NextDic = Label("NextDic", row.transform, -100, -30);
			ui.BuyAndUplevel = Btn("Buy", row.transform, 220, 0, 120, 60);
			ui.Price = Label("Price", ui.BuyAndUplevel.transform, 10, 0);
			ui.cop_icon = Picture("Coin", ui.BuyAndUplevel.transform, -40, 0, 30, 30);
			return row;
		});

		GameObject partnersPanel = Panel("Partners", canvas, false);
		// List returns the grid object, and the view is added to it.
		PartnersUIView puv = List("List", partnersPanel.transform).AddComponent<PartnersUIView>();
		puv.UIPlane = EngineHost.Prefab(() =>
		{
			GameObject row = Ui("Partner", null, 0, 0, 600, 120);
			PartnerUI ui = row.AddComponent<PartnerUI>();
			ui.Icon = Picture("Icon", row.transform, -250, 0, 80, 80);
			Btn("Info", row.transform, -250, 0, 80, 80, ui.ShowPartnerInfo);
			ui.Name = Label("Name", row.transform, -120, 40);
			ui.Level = Label("Level", row.transform, 0, 40);
			ui.ResetLevel = Label("ResetLevel", row.transform, 60, 40);
			ui.DPS = Label("DPS", row.transform, -120, 10);
			ui.NextDPS = Label("NextDPS", row.transform, -120, -15);
			ui.miniSkillList = Ui("Skills", row.transform, -80, -45, 200, 30);
			for (int i = 0; i < 3; i++)
			{
				// Makes three mini skill slots at x -60, 0 and 60, each with a Lv label.
				Label("Lv", Picture("Skill", ui.miniSkillList.transform, -60 + 60 * i, 0, 30, 30).transform, 0, 0);
			}
			ui.BuyAndUplevel = Btn("Buy", row.transform, 220, 0, 120, 60);
			ui.ButtomImage = ui.BuyAndUplevel.GetComponent<Image>();
			ui.MoneyIcon = Picture("Money", ui.BuyAndUplevel.transform, -40, 0, 30, 30);
			// This price label is not stored in any field.
			Label("Price", ui.BuyAndUplevel.transform, 10, 0);
			ui.mult_up_10 = Mult("Up10", row.transform, 100);
			ui.mult_up_100 = Mult("Up100", row.transform, -100);
			return row;
		});

		GameObject quakes = Panel("Quakes", canvas, false);
		// Relative to the panel at y -250, a y of 250 puts the Get strip at canvas (0, 0) while
		// the panel is shown.
		GameObject get = Ui("Get", quakes.transform, 0, 250, 600, 60);
		Label("Hold", get.transform, -150, 0);
		Label("Price", Btn("Draw", get.transform, 200, 0, 160, 50).transform, 0, 0);
		QuakeView qv = List("List", quakes.transform).AddComponent<QuakeView>();
		// The view is given the Get strip, which is not one of its list's rows.
		qv.GetQuakeUIPlane = get;
		qv.UIPlane = EngineHost.Prefab(() =>
		{
			GameObject row = Ui("Quake", null, 0, 0, 600, 100);
			QuakeUI ui = row.AddComponent<QuakeUI>();
			ui.Icon = Picture("Icon", row.transform, -250, 0, 80, 80);
			Btn("Info", row.transform, -250, 0, 80, 80, ui.ShowQuakeInfo);
			ui.QuakeName = Label("Name", row.transform, -100, 20);
			ui.QuakeLevel = Label("Level", row.transform, 40, 20);
			ui.but = Btn("Up", row.transform, 220, 0, 160, 60);
			ui.buttext = Label("Text", ui.but.transform, 0, 0);
			return row;
		});

		// The shop: one PropsUI per item sold, each with the ingot price the purchase takes.
		GameObject shop = Panel("Shop", canvas, false);
		PropsView pv = shop.AddComponent<PropsView>();
		pv.PropsUIRoot = Ui("Items", shop.transform, 0, 0, 1280, 210);
		foreach (KeyValuePair<string, long> item in PropsCommand.Price)
		{
			// The y argument is computed before Ui adds the new child, so the items go at y 70, 0,
			// -70 and on, 70 apart, in the dictionary's enumeration order.
			PropsUI ui = Ui(item.Key, pv.PropsUIRoot.transform, 0, 70 - 70 * pv.PropsUIRoot.transform.childCount, 600, 70).AddComponent<PropsUI>();
			ui.Id = item.Key;
			// The long price is narrowed to int for the component.
			ui.Price = (int)item.Value;
			ui.Icon = Picture("Icon", ui.transform, -250, 0, 80, 80);
			ui.PriceText = Label("Price", ui.transform, 0, -20, item.Value.ToString());
			// Only item 16101 gets the Copper label; every other item leaves BuyNumber null.
			ui.BuyNumber = item.Key == "16101" ? Label("Copper", ui.transform, 0, 20) : null;
			ui.Btn = Btn("Buy", ui.transform, 220, 0, 120, 60);
			Label("Text", ui.Btn.transform, 0, 0, "购 买");
		}

		TopList top = Panel("Top", canvas, false).AddComponent<TopList>();
		top.MyTop = Label("MyTop", top.transform, 0, 260);
		top.Context = Ui("Rows", top.transform, 0, 0, 600, 500);
		for (int i = 0; i < 10; i++)
		{
			// Ten rows go from y 225 down to -225, 50 apart, so the first row's top edge, at 225 +
			// 25 = 250, meets the top of the 500-high Rows rect.
			TopListLi li = Ui("Row", top.Context.transform, 0, 225 - 50 * i, 600, 50).AddComponent<TopListLi>();
			li.num = Label("Rank", li.transform, -250, 0);
			li.Name = Label("Name", li.transform, 0, 0);
			li.Cp = Label("Score", li.transform, 250, 0);
		}
		Btn("Refresh", top.transform, 250, 260, 80, 40, top.ListUpdate);

		foreach (GameObject panel in new[] { hero, partnersPanel, quakes, shop, top.gameObject })
		{
			// Panel gave each of these a WindowManager. The tab's x is read before Btn adds it,
			// giving -400, -240, -80, 80 and 240 in this order.
			WindowManager wm = panel.GetComponent<WindowManager>();
			Button tab = Btn(panel.name, tabs, -400 + 160 * tabs.childCount, 0, 150, 40, wm.SwitchDisplay);
			if (panel == top.gameObject)
			{
				// The Top tab gets ListUpdate as a second listener, after SwitchDisplay.
				tab.onClick.AddListener(top.ListUpdate);
			}
		}

		OfflineRewardView offline = Ui("OfflineReward", canvas, 0, 0, 500, 300).AddComponent<OfflineRewardView>();
		offline.RewardNumber = Label("Amount", offline.transform, 0, 50);
		offline.GetCopper = new[] { Btn("Get", offline.transform, -100, -80, 160, 60), Btn("Double", offline.transform, 100, -80, 160, 60) };
		// Group 3, shown at start, not exclusive. HidePosition is copied after Window has computed
		// it, which gives (0, -1000, 0) for this window at the origin.
		offline.wm = Window(offline.gameObject, true, 3, false);
		offline.HidePosition = offline.wm.HidePosition;

		// The popups: shown by the game's static Show methods, closed by their buttons.
		SkillInfo skillInfo = Popup("SkillInfo", canvas).AddComponent<SkillInfo>();
		skillInfo.Icon = Picture("Icon", skillInfo.transform, -150, 100, 80, 80);
		skillInfo.Name = Label("Name", skillInfo.transform, 0, 120);
		skillInfo.Level = Label("Level", skillInfo.transform, 0, 80);
		skillInfo.Dic = Label("Dic", skillInfo.transform, 0, 0);

		PartnerInfo partnerInfo = Popup("PartnerInfo", canvas).AddComponent<PartnerInfo>();
		partnerInfo.Icon = Picture("Icon", partnerInfo.transform, -150, 100, 80, 80);
		partnerInfo.Name = Label("Name", partnerInfo.transform, 0, 130);
		partnerInfo.Level = Label("Level", partnerInfo.transform, 0, 100);
		partnerInfo.ResetLevel = Label("ResetLevel", partnerInfo.transform, 100, 100);
		partnerInfo.Dps = Label("Dps", partnerInfo.transform, 0, 70);
		partnerInfo.Dic = Label("Dic", partnerInfo.transform, 0, 40);
		partnerInfo.SkillInfo = Ui("Skills", partnerInfo.transform, 0, -80, 500, 200);
		for (int i = 0; i < 8; i++)
		{
			// Eight cells in two rows of four: for i = 5 the column is 5 % 4 = 1 and the row is 5
			// / 4 = 1, which gives (-60, -50).
			PartnerSkillInfo psi = Ui("Skill", partnerInfo.SkillInfo.transform, -180 + 120 * (i % 4), 50 - 100 * (i / 4), 110, 90).AddComponent<PartnerSkillInfo>();
			psi.Icon = Picture("Icon", psi.transform, 0, 10, 50, 50);
			psi.OpenLevel = Label("OpenLevel", psi.transform, 0, 10);
			psi.Name = Label("Name", psi.transform, 0, -25);
			psi.Dic = Label("Dic", psi.transform, 0, -40);
		}

		QuakInfo quakInfo = Popup("QuakInfo", canvas).AddComponent<QuakInfo>();
		quakInfo.Icon = Picture("Icon", quakInfo.transform, -150, 100, 80, 80);
		quakInfo.Name = Label("Name", quakInfo.transform, 0, 120);
		quakInfo.Level = Label("Level", quakInfo.transform, 0, 90);
		quakInfo.QuakDic = Label("QuakDic", quakInfo.transform, 0, 50);
		quakInfo.LevelDic = Label("LevelDic", quakInfo.transform, 0, 0);
		quakInfo.NextLevelDic = Label("NextLevelDic", quakInfo.transform, 0, -50);

		ResetLevelUI resetLevel = Popup("ResetLevel", canvas).AddComponent<ResetLevelUI>();
		resetLevel.ShowLevelReward = Label("LevelReward", resetLevel.transform, 100, 60);
		resetLevel.ShowCheckpointReward = Label("CheckpointReward", resetLevel.transform, 100, 20);
		resetLevel.ShowPartnersReward = Label("PartnersReward", resetLevel.transform, 100, -20);
		// Two listeners run in order: Use, then the popup hides.
		Btn("Use", resetLevel.transform, 0, -100, 160, 60, resetLevel.Use, resetLevel.GetComponent<WindowManager>().SwitchToHide);

		// Has no Close button, so this popup is left only through Yes or No.
		TwoStepsIdentified twoSteps = Popup("TwoSteps", canvas, false).AddComponent<TwoStepsIdentified>();
		twoSteps.isYes = Btn("Yes", twoSteps.transform, -100, -80, 160, 60, twoSteps.onYes);
		twoSteps.isNo = Btn("No", twoSteps.transform, 100, -80, 160, 60, twoSteps.onNo);

		SetUserName userName = Popup("SetUserName", canvas).AddComponent<SetUserName>();
		// The type command reaches this field at "Canvas/SetUserName/Input", and its text shows in
		// the child label.
		InputField input = Picture("Input", userName.transform, 0, 20, 300, 50).gameObject.AddComponent<InputField>();
		input.textComponent = Label("Text", input.transform, 0, 0);
		// Applies the name first, then hides the popup.
		Btn("OK", userName.transform, 0, -80, 160, 60, userName.UpdateUsetName, userName.GetComponent<WindowManager>().SwitchToHide);
	}

	// A UI object: its Transform is a RectTransform.
	static GameObject Ui(string name, Transform parent, float x, float y, float width, float height)
	{
		// Creates the object with a RectTransform in place of the plain Transform. SetParent with
		// false keeps the local values, and a null parent makes the object a scene root.
		GameObject go = new GameObject(name, typeof(RectTransform));
		RectTransform rt = go.GetComponent<RectTransform>();
		rt.SetParent(parent, false);
		rt.anchoredPosition = new Vector2(x, y);
		rt.sizeDelta = new Vector2(width, height);
		return go;
	}

	static Text Label(string name, Transform parent, float x, float y, string text = "")
	{
		// Every label is 160 x 30, whatever its text.
		Text t = Ui(name, parent, x, y, 160, 30).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Picture(string name, Transform parent, float x, float y, float width, float height)
	{
		return Ui(name, parent, x, y, width, height).AddComponent<Image>();
	}

	static LoadingUITexture Icon(string name, Transform parent, float x, float y)
	{
		// An 80 x 80 Image with a LoadingUITexture pointed at it.
		Image image = Picture(name, parent, x, y, 80, 80);
		LoadingUITexture texture = image.gameObject.AddComponent<LoadingUITexture>();
		texture.UISprite = image;
		return texture;
	}

	static Button Btn(string name, Transform parent, float x, float y, float width, float height, params UnityAction[] onClick)
	{
		Button button = Picture(name, parent, x, y, width, height).gameObject.AddComponent<Button>();
		// Listeners are added in argument order; passing none gives a button with no listener.
		foreach (UnityAction action in onClick)
		{
			button.onClick.AddListener(action);
		}
		return button;
	}

	// A bulk level-up button: slides in from the right when shown.
	static MultUpdate Mult(string name, Transform parent, float y)
	{
		// Starts at x 700, which is its HidePosition; ShowPosition is 280 units to the left, at
		// 420.
		Button button = Btn(name, parent, 700, y, 120, 50);
		MultUpdate mu = button.gameObject.AddComponent<MultUpdate>();
		mu.Up = button;
		mu.Price = Label("Price", button.transform, 0, 0);
		mu.ShowPosition = new Vector2(420, y);
		mu.HidePosition = new Vector2(700, y);
		return mu;
	}

	// A scrolling list whose rows the views add.
	static GameObject List(string name, Transform parent)
	{
		GameObject go = Ui(name, parent, 0, 0, 600, 500);
		// The 600 x 100 cells span the list's width, and five of them fill its 500 height.
		go.AddComponent<GridLayoutGroup>().cellSize = new Vector2(600, 100);
		go.AddComponent<ScrollUIReset>().SelectType = ScrollUIReset.ResetType.Height;
		return go;
	}

	// A window that slides between its place and below the screen.
	static WindowManager Window(GameObject go, bool shown, int group, bool mutex)
	{
		// Has to run after the object is placed: ShowPosition is taken from the current position,
		// and a hidden window is then moved 1000 units down.
		WindowManager wm = go.AddComponent<WindowManager>();
		RectTransform rt = go.GetComponent<RectTransform>();
		wm.ShowPosition = rt.anchoredPosition3D;
		wm.HidePosition = rt.anchoredPosition3D + new Vector3(0, -1000, 0);
		wm.isShow = shown;
		wm.Group = group;
		wm.isMutex = mutex;
		if (!shown)
		{
			rt.anchoredPosition3D = wm.HidePosition;
		}
		return wm;
	}

	// One of the bottom panels: showing one hides the others.
	static GameObject Panel(string name, Transform canvas, bool shown)
	{
		// Every panel gets the same rect at y -250, goes in group 1 and is exclusive (isMutex).
		GameObject go = Ui(name, canvas, 0, -250, 1280, 210);
		Window(go, shown, 1, true);
		return go;
	}

	static GameObject Popup(string name, Transform canvas, bool close = true)
	{
		// A 560 x 400 popup, centred, in group 2 and hidden at start. The Close button at (250,
		// 170) sits in its top-right corner, 30 units inside each edge, since the half sizes are
		// 280 and 200.
		GameObject go = Ui(name, canvas, 0, 0, 560, 400);
		WindowManager wm = Window(go, false, 2, false);
		if (close)
		{
			Btn("Close", go.transform, 250, 170, 40, 40, wm.SwitchToHide);
		}
		return go;
	}

	// A sprite figure: its animator would move SpriteAnimator's frame through the strips named in groups.
	static GameObject Figure(string name, Transform parent, float x, params string[] groups)
	{
		// Uses a plain Transform, not a UI object, and is placed only along x.
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, 0, 0);
		go.AddComponent<Animator>();
		SpriteAnimator sa = go.AddComponent<SpriteAnimator>();
		sa.Name = parent.name == "Figures" ? name : parent.name + "/" + name;
		sa.Groups = groups;
		return go;
	}
}
