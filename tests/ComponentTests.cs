/*
 * Tests components and helpers one at a time: timers, list and zip helpers, texture graying, UI
 * effects and layout, input and camera controls, loading and texture caches, and views bound to a
 * MainContext. Most tests build a small scene inside Game.Scene, advance it with EngineHost.Frame
 * or EngineHost.Run, and check positions, sprites, texts or button states. Ui, Near, Zip and Bytes
 * are shared helpers that build UI nodes, compare vectors, pack zip archives in memory and read
 * resource bytes. Static caches and handlers are cleared or removed around the tests that use
 * them, so tests do not leak state into each other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using MainScene;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
	static GameObject Ui(string name, Transform parent, float x, float y)
	{
		var go = new GameObject(name, typeof(RectTransform));
		// Passing false for worldPositionStays keeps the local layout, so the anchored position
		// set next is relative to the parent. A null parent makes the node a root.
		go.transform.SetParent(parent, false);
		go.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
		return go;
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// The 0.01 tolerance absorbs float error from sliding and interpolation, and the message
		// shows both vectors.
		Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
	}

	static byte[] Zip(params (string name, byte[] data)[] entries)
	{
		var ms = new MemoryStream();
		// Disposing the ZipOutputStream finishes the archive, and MemoryStream.ToArray still works
		// after the stream is closed. A name ending in "/" makes a directory entry.
		using (var zip = new ZipOutputStream(ms))
		{
			foreach (var e in entries)
			{
				zip.PutNextEntry(new ZipEntry(e.name));
				zip.Write(e.data, 0, e.data.Length);
			}
		}
		return ms.ToArray();
	}

	static byte[] Bytes(string resource)
	{
		// For a missing resource the cast gives null, and reading .bytes then throws.
		return ((TextAsset)Resources.Load(resource, typeof(TextAsset))).bytes;
	}

	[Fact]
	public void HeartbeatRunsLoopsAtMultiplesOfTheirPeriod()
	{
		// Timer callbacks run on the thread pool: keep it from starving on a busy machine.
		ThreadPool.SetMinThreads(16, 16);
		// ExecuteQueues is put in the scene, and the thread check below shows that the loop
		// callbacks run on the test's own thread rather than on the timer threads.
		Game.Scene(() => new GameObject("ExecuteQueues").AddComponent<ExecuteQueues>());
		EngineHost.Frame();
		int fast = 0, slow = 0, thread = 0;
		Action a = () => { fast++; thread = Environment.CurrentManagedThreadId; };
		Action b = () => slow++;
		Heartbeat.AddLoop(100, a);
		Heartbeat.AddLoop(300, b);
		try
		{
			EngineHost.Run(1.0f);
		}
		finally
		{
			Heartbeat.DelLoop(100, a);
			Heartbeat.DelLoop(300, b);
		}
		// ran is counted after this frame, so the final check covers only time after the loops
		// were removed.
		EngineHost.Frame();
		Assert.Equal(Environment.CurrentManagedThreadId, thread);
		// Over 1 s, a 100 ms loop runs about 10 times and a 300 ms loop about 3 times; the ranges
		// allow for timer jitter.
		Assert.InRange(fast, 4, 12);
		Assert.InRange(slow, 1, 4);
		// The fast loop should run about three times as often as the slow one, give or take 3.
		Assert.InRange(fast - 3 * slow, -3, 3);
		int ran = fast + slow;
		EngineHost.Run(0.35f);
		Assert.Equal(ran, fast + slow);
	}

	[Fact]
	public void WatchdogBarksOnceOnlyWhenNotFed()
	{
		// Timer callbacks run on the thread pool: keep it from starving on a busy machine.
		ThreadPool.SetMinThreads(16, 16);
		int barks = 0;
		var dog = new Watchdog(100);
		// Elapsed runs on another thread, so the count is raised with Interlocked.
		dog.Elapsed += () => Interlocked.Increment(ref barks);
		for (int i = 0; i < 15; i++)
		{
			// Feeding every 20 ms for about 300 ms keeps the 100 ms watchdog from firing.
			dog.Feeding();
			Thread.Sleep(20);
		}
		Assert.Equal(0, barks);
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (barks == 0 && clock.ElapsedMilliseconds < 1500)
		{
			Thread.Sleep(10);
		}
		// Once the first bark has come, an extra 300 ms checks that it does not bark again while
		// unfed.
		Thread.Sleep(300);
		Assert.Equal(1, barks);
	}

	[Fact]
	public void ToolRandomSequenceIsAPermutation()
	{
		int[] seq = fenreRix.Tool.BuildRandomSequence(50);
		// Sorted, the sequence equals 0 to 49, so it is a permutation. The chance that a shuffle
		// leaves it in order is 1 in 50 factorial.
		Assert.Equal(Enumerable.Range(0, 50), seq.OrderBy(i => i));
		Assert.NotEqual(Enumerable.Range(0, 50), seq);
		Assert.Empty(fenreRix.Tool.BuildRandomSequence(0));
		Assert.Equal(new[] { 0 }, fenreRix.Tool.BuildRandomSequence(1));
	}

	[Fact]
	public void ToolBitListAndListHelpers()
	{
		var points = fenreRix.Tool.getBitList(0, 1, 0, 2, 0.5f, 1).Select(p => (p.x, p.y));
		// The expected points show x going from 0 to 1 in steps of 0.5 in the outer order, and y
		// from 0 to 2 in steps of 1, ends included: 3 × 3 = 9 points.
		Assert.Equal(new[] { (0f, 0f), (0f, 1f), (0f, 2f), (0.5f, 0f), (0.5f, 1f), (0.5f, 2f), (1f, 0f), (1f, 1f), (1f, 2f) }, points);
		// Items are kept where the mask is true, and "d", past the mask's end, is dropped.
		Assert.Equal(new[] { "a", "c" }, fenreRix.Tool.ListMask(new[] { "a", "b", "c", "d" }, new[] { true, false, true }));
		var pairs = new List<string>();
		// Items are paired by index up to the shorter list, so "z" is never used.
		fenreRix.Tool.ListMapList(new[] { 1, 2 }, new[] { "x", "y", "z" }, (t, y) => pairs.Add(t + y));
		Assert.Equal(new[] { "1x", "2y" }, pairs);
	}

	[Fact]
	public void ReadZipDateReadsEveryFileAndSkipsDirectories()
	{
		// A 100000-byte entry with a varied pattern checks that a large entry comes back whole.
		byte[] big = Enumerable.Range(0, 100000).Select(i => (byte)(i * 7 % 251)).ToArray();
		byte[] zip = Zip(("a.png", new byte[] { 1, 2, 3 }), ("sub/b.bin", big), ("d/", new byte[0]), ("c.txt", new byte[] { 4 }));
		var entries = ReadZipDate.GetUnZipDate(zip).ToList();
		// "sub/b.bin" comes back as "b.bin", so the folder is dropped from names. The "d/"
		// directory is skipped, and the order of entries is kept.
		Assert.Equal(new[] { "a.png", "b.bin", "c.txt" }, entries.Select(e => e.name));
		Assert.Equal(new byte[] { 1, 2, 3 }, entries[0].date);
		Assert.Equal(big, entries[1].date);
		Assert.Equal(new byte[] { 4 }, entries[2].date);
	}

	[Fact]
	public void TexColoredTurnsRedToGray()
	{
		var tex = new Texture2D(2, 2);
		// LoadImage resizes the texture to the decoded image, so the 2×2 start size does not
		// matter.
		Assert.True(tex.LoadImage(ReadZipDate.GetUnZipDate(Bytes("data_128")).First().date));
		tex.SetPixels(Enumerable.Repeat(new Color(1, 0, 0, 0.6f), tex.width * tex.height).ToArray());
		Texture2D gray = TexColored.Texture2DToGray(tex);
		Assert.Equal(128, gray.width);
		Assert.All(gray.GetPixels(), c =>
		{
			// Pure red turns to 0.299 in every channel, the red weight of the standard luma
			// formula, and alpha is kept.
			Assert.Equal(0.299, c.r, 0.005);
			Assert.Equal(0.299, c.g, 0.005);
			Assert.Equal(0.299, c.b, 0.005);
			Assert.Equal(0.6, c.a, 0.005);
		});
		Assert.Null(TexColored.Texture2DToGray(null));
	}

	[Fact]
	public void GradientShadesFromBottomToTop()
	{
		Gradient g = null;
		// The engine never calls ModifyVertices here, so the test calls it directly.
		Game.Scene(() => g = Ui("Text", null, 0, 0).AddComponent<Gradient>());
		float[] ys = { 50, 0, 100, 25 };
		var verts = ys.Select(y => new UIVertex { position = new Vector3(0, y, 0), color = new Color32(9, 9, 9, 9) }).ToList();
		g.ModifyVertices(verts);
		for (int i = 0; i < ys.Length; i++)
		{
			// The heights run from 0 to 100, so each vertex gets r = y / 100 × 255; for example, y
			// 50 gives about 127.5.
			Assert.Equal(ys[i] / 100 * 255, verts[i].color.r, 1.0);
			Assert.Equal(verts[i].color.r, verts[i].color.b);
		}
		g.enabled = false;
		verts[0] = new UIVertex { position = Vector3.zero, color = new Color32(9, 9, 9, 9) };
		g.ModifyVertices(verts);
		// While disabled, the vertices are left as they were.
		Assert.Equal(9, verts[0].color.r);
	}

	static WindowManager Window(string name, bool shown, int group, bool mutex)
	{
		// A window starts at y 100 when shown and y -1000 when hidden, matching ShowPosition and
		// HidePosition.
		var wm = Ui(name, null, 0, shown ? 100 : -1000).AddComponent<WindowManager>();
		wm.ShowPosition = new Vector3(0, 100, 0);
		wm.HidePosition = new Vector3(0, -1000, 0);
		wm.isShow = shown;
		wm.Group = group;
		wm.isMutex = mutex;
		return wm;
	}

	[Fact]
	public void WindowManagerSlidesAndKeepsAnExclusiveGroupToOne()
	{
		WindowManager a = null, b = null, c = null, d = null;
		Game.Scene(() =>
		{
			a = Window("A", true, 41, true);
			b = Window("B", false, 41, true);
			c = Window("C", true, 42, false);
			d = Window("D", false, 42, false);
		});
		EngineHost.Frame();
		b.SwitchToShow();
		// A and B share group 41 and are mutex, so showing B hides A.
		Assert.False(a.isShow);
		// Just after SwitchToShow, B is at y 90; after 0.35 s it is at y 110, and A is at its hide
		// position.
		Near(new Vector3(0, 90, 0), b.GetComponent<RectTransform>().anchoredPosition3D);
		EngineHost.Run(0.35f);
		Near(new Vector3(0, 110, 0), b.GetComponent<RectTransform>().anchoredPosition3D);
		Near(new Vector3(0, -1000, 0), a.GetComponent<RectTransform>().anchoredPosition3D);
		d.SwitchToShow();
		// Group 42 is not mutex, so showing D leaves C shown, and group 41's B is not affected.
		Assert.True(c.isShow);
		Assert.True(b.isShow);
		// A destroyed window no longer listens: showing A leaves the gone B as it was.
		UnityEngine.Object.Destroy(b.gameObject);
		// The frame lets the Destroy take effect before A is shown.
		EngineHost.Frame();
		a.SwitchToShow();
		Assert.True(b.isShow);
	}

	[Fact]
	public void ScrollUIResetSizesToItsCells()
	{
		ScrollUIReset list = null, row = null;
		Game.Scene(() =>
		{
			list = Ui("List", null, 0, 0).AddComponent<ScrollUIReset>();
			list.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(600, 100);
			list.SelectType = ScrollUIReset.ResetType.Height;
			row = Ui("Row", null, 0, 0).AddComponent<ScrollUIReset>();
			row.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(200, 100);
			for (int i = 0; i < 5; i++)
			{
				Ui("Item", list.transform, 0, 0);
			}
			for (int i = 0; i < 10; i++)
			{
				Ui("Item", row.transform, 0, 0);
			}
		});
		RectTransform rt = list.GetComponent<RectTransform>();
		// With 5 rows of 100, the height stays 1080.
		Assert.Equal(1080, rt.sizeDelta.y);
		Assert.Equal(0, rt.anchoredPosition.y);
		for (int i = 0; i < 7; i++)
		{
			Ui("Item", list.transform, 0, 0);
		}
		// Children added after the scene was built are counted only when ResetDef is called.
		list.ResetDef();
		// 12 rows of 100 give a height of 1200, and the list is then placed at y 350.
		Assert.Equal(1200, rt.sizeDelta.y);
		Assert.Equal(350, rt.anchoredPosition.y);
		// Row keeps the default type and sizes by width: 10 cells of 200 give 2000, placed at x
		// 1000, half of that.
		Assert.Equal(2000, row.GetComponent<RectTransform>().sizeDelta.x);
		Assert.Equal(1000, row.GetComponent<RectTransform>().anchoredPosition.x);
	}

	[Fact]
	public void JoystickHasADeadZoneAndARadius()
	{
		JoysticModules stick = null;
		Game.Scene(() =>
		{
			stick = Ui("Joystick", null, -540, 60).AddComponent<JoysticModules>();
			stick.MoveImage = Ui("Knob", stick.transform, 0, 0).AddComponent<Image>();
			stick.Radius = 60;
			stick.TriggerRadius = 10;
		});
		EngineHost.Frame();
		var dir = new Vector2(9, 9);
		JoysticModules.DragHandler seen = p => dir = p;
		JoysticModules.DragHandlerList += seen;
		try
		{
			// The stick's anchored position (-540, 60) plus half of the 1280 × 720 screen gives
			// its centre in screen pixels.
			var centre = new Vector2(640 - 540, 360 + 60);
			RectTransform knob = stick.MoveImage.rectTransform;
			EngineHost.PointerDown(stick.gameObject, centre + new Vector2(3, 4));
			EngineHost.Frame();
			Assert.Equal(new Vector2(3, 4), knob.anchoredPosition);
			// A press 5 pixels from the centre is inside TriggerRadius 10, so the knob follows but
			// no direction is sent.
			Assert.Equal(Vector2.zero, dir);
			EngineHost.Drag(stick.gameObject, centre + new Vector2(0, 120));
			EngineHost.Frame();
			Assert.Equal(new Vector2(0, 60), knob.anchoredPosition);
			// A drag 120 pixels up is clamped to Radius 60, and the direction is the unit vector
			// (0, 1).
			Assert.Equal(new Vector2(0, 1), dir);
			EngineHost.Drag(stick.gameObject, centre + new Vector2(-30, 0));
			EngineHost.Frame();
			// Inside the radius, the direction is the offset over Radius: -30 / 60 = -0.5.
			Assert.Equal(new Vector2(-0.5f, 0), dir);
			EngineHost.PointerUp(stick.gameObject, centre + new Vector2(-30, 0));
			EngineHost.Run(0.3f);
			Assert.Equal(Vector2.zero, dir);
			Assert.Equal(Vector2.zero, knob.anchoredPosition);
		}
		finally
		{
			// DragHandlerList is static, so the handler is removed even if an assert fails.
			JoysticModules.DragHandlerList -= seen;
		}
	}

	[Fact]
	public void TouchMoveCameraStaysWithinMaxMove()
	{
		GameObject cam = null;
		TouchMoveCamera drag = null;
		Game.Scene(() =>
		{
			cam = new GameObject("Camera");
			cam.transform.position = new Vector3(2, 1, -10);
			drag = Ui("Drag", null, 0, 0).AddComponent<TouchMoveCamera>();
			drag.CameraObj = cam;
			drag.LockAxis = TouchMoveCamera.Axis.X;
			drag.MaxMove = 8;
		});
		EngineHost.Frame();
		EngineHost.PointerDown(drag.gameObject, new Vector2(640, 360));
		EngineHost.Drag(drag.gameObject, new Vector2(-1400, 360));
		EngineHost.Run(0.15f);
		// Dragging left moves the camera towards +x, clamped to MaxMove 8 from its start: 2 + 8 =
		// 10.
		Near(new Vector3(10, 1, -10), cam.transform.position);
		// A new press starts from where it lands, so a short drag only nudges the camera.
		EngineHost.PointerDown(drag.gameObject, new Vector2(640, 360));
		EngineHost.Drag(drag.gameObject, new Vector2(740, 360));
		EngineHost.Run(0.5f);
		Assert.InRange(cam.transform.position.x, -5f, 9.5f);
		EngineHost.Drag(drag.gameObject, new Vector2(4740, 360));
		EngineHost.Run(0.15f);
		// A long drag right stops at 2 - 8 = -6, so x stays within start ± MaxMove.
		Near(new Vector3(-6, 1, -10), cam.transform.position);

		drag.LockAxis = TouchMoveCamera.Axis.Z;
		EngineHost.PointerDown(drag.gameObject, new Vector2(640, 360));
		EngineHost.Drag(drag.gameObject, new Vector2(640, 4360));
		EngineHost.Run(0.15f);
		// Locked to Z, a vertical drag moves z from -10 to -10 - 8 = -18, and x stays where it
		// was.
		Near(new Vector3(-6, 1, -18), cam.transform.position);
	}

	[Fact]
	public void CameraFilNarrowsTheViewForTheAspect()
	{
		Camera cam = null;
		Game.Scene(() =>
		{
			var go = new GameObject("Camera");
			go.tag = "MainCamera";
			cam = go.AddComponent<Camera>();
			go.AddComponent<CameraFil>();
		});
		EngineHost.Frame();
		// With a 1280 × 720 screen, the view is 10.5 divided by the aspect, about 5.906.
		Assert.Equal(10.5 / (1280.0 / 720.0), cam.fieldOfView, 0.001);
	}

	[Fact]
	public void LoadingSceneJumpsToTheMainSceneOnceTexturesAreCached()
	{
		Game.Play();
		// Game.Play has passed through loading: the cache is ready, the loading scene's Start
		// object is gone and the main scene is up.
		Assert.True(ReadCacheTexture2D.Loadingend);
		Assert.Null(GameObject.Find("Start"));
		Assert.NotNull(GameObject.Find("Canvas/Monster"));
		// With AutoJump the loading scene goes on by itself a second after the cache is ready.
		Game.Scene(() =>
		{
			MainSceneInit init = new GameObject("Loading").AddComponent<MainSceneInit>();
			init.MainScene = "MainScene";
			init.AutoJump = true;
		});
		Assert.Null(GameObject.Find("Canvas/Monster"));
		// 1.3 s covers the one second wait before the jump, plus some margin.
		EngineHost.Run(1.3f);
		Assert.NotNull(GameObject.Find("Canvas/Monster"));
	}

	[Fact]
	public void InfoBarShowsTheChosenFigure()
	{
		MainContext context = Game.Play();
		IHeroModel hero = context.Get<IHeroModel>();
		context.Get<RewardSignal>().Dispatch(GameEvent.REWARD_COPPERS, 5);
		hero.AddIngot(7);
		context.Get<IPartnersModel>().Add("13101", 1, 1);
		double partner = context.Get<IPartnersModel>().GetPlayerPartner("13101").damage;
		var shown = new Dictionary<string, string[]>
		{
			{ "HeroDPS", new[] { "英雄伤害: " + Math.Floor(hero.damage), "5" } },
			{ "SumPDPS", new[] { "伙伴伤害: " + Math.Ceiling(partner), "5" } },
			{ "QuakeBuff", new[] { "+0%", "" + hero.quakebit } },
			{ "Props", new[] { "", "7" } },
		};
		foreach (var mode in shown)
		{
			Game.Click("Canvas/Info/" + mode.Key);
			// The 0.55 s wait lets the bar switch to the chosen figure before the texts are read.
			EngineHost.Run(0.55f);
			// Left shows the label and figure for the chosen mode, and Right the count asserted
			// for it: copper for the damage modes, the quake value for QuakeBuff and ingots for
			// Props.
			Assert.Equal(mode.Value, new[] { Game.Text("Canvas/Info/Left"), Game.Text("Canvas/Info/Right") });
		}
	}

	[Fact]
	public void LoadingTexturesCacheAPackageByEntryName()
	{
		// The sprite caches are static and are cleared first, so their counts reflect this test
		// only.
		LoadingUITexture.CacheSprite = null;
		LoadingStaticTexture.CacheSprite = null;
		LoadingUITexture icon = null, skill = null;
		LoadingStaticTexture back = null;
		Game.Scene(() =>
		{
			new GameObject("Loading").AddComponent<ReadCacheTexture2D>();
			icon = Ui("Icon", null, 0, 0).AddComponent<LoadingUITexture>();
			icon.TexturePackage = "BackgroundIcon";
			icon.ShowTexture = "2_3";
			skill = Ui("Skill", null, 0, 0).AddComponent<LoadingUITexture>();
			skill.ShowTexture = "icon_14101";
			back = new GameObject("Background").AddComponent<LoadingStaticTexture>();
			back.gameObject.AddComponent<SpriteRenderer>();
			back.TexturePackage = "Background";
			back.ShowTexture = "3";
		});
		EngineHost.Frame();
		var names = ReadZipDate.GetUnZipDate(Bytes("Texture/BackgroundIcon")).Select(e => e.name).Append("icon_14101.png");
		// The cache holds every entry of the BackgroundIcon package, plus icon_14101.png, which is
		// loaded by itself because it has no package.
		Assert.Equal(names.OrderBy(n => n), LoadingUITexture.CacheSprite.Keys.Cast<string>().OrderBy(n => n));
		// ShowTexture names are looked up with ".png" added.
		Assert.Same(LoadingUITexture.CacheSprite["2_3.png"], icon.UISprite.sprite);
		Assert.Equal(16, icon.UISprite.sprite.texture.width);
		Texture2D tex;
		ReadCacheTexture2D.GetTexture2D("icon_14101.png", out tex);
		Assert.Same(tex, skill.UISprite.sprite.texture);

		Assert.Equal(10, LoadingStaticTexture.CacheSprite.Count);
		SpriteRenderer show = back.GetComponent<SpriteRenderer>();
		Assert.Same(LoadingStaticTexture.CacheSprite["3.png"], show.sprite);
		back.ShowTexture = "7";
		EngineHost.Frame();
		// A changed ShowTexture is shown on the next frame.
		Assert.Same(LoadingStaticTexture.CacheSprite["7.png"], show.sprite);
		Assert.Equal(new Vector2(32, 18), new Vector2(show.sprite.rect.width, show.sprite.rect.height));
	}

	[Fact]
	public void SpriteAnimatorCutsFramesFromAStrip()
	{
		// cacheSprite is static, so it is cleared before its count is checked.
		SpriteAnimator.cacheSprite.Clear();
		SpriteAnimator hero = null;
		Game.Scene(() =>
		{
			new GameObject("Loading").AddComponent<ReadCacheTexture2D>();
			var go = new GameObject("Hero");
			go.AddComponent<Animator>();
			go.AddComponent<SpriteRenderer>();
			hero = go.AddComponent<SpriteAnimator>();
			hero.Name = "Hero";
			hero.Groups = new[] { "hero", "ghost" };
		});
		EngineHost.Frame();
		Texture2D strip;
		ReadCacheTexture2D.GetTexture2D("hero_anim", out strip);
		Assert.Same(hero, SpriteAnimator.NameMapGobj["Hero"]);
		Sprite frame = hero.GetComponent<SpriteRenderer>().sprite;
		Assert.Same(strip, frame.texture);
		// Frames are 32 × 32 cuts from the group's strip texture, and index 0 starts at x 0.
		Assert.Equal(new Vector2(32, 32), new Vector2(frame.rect.width, frame.rect.height));
		Assert.Equal(0, frame.rect.x);
		Assert.Equal(4, SpriteAnimator.cacheSprite.Count);

		hero.index = 3.7f;
		EngineHost.Frame();
		// Index 3.7 shows the frame at x 64.
		Assert.Equal(64, hero.GetComponent<SpriteRenderer>().sprite.rect.x);
		hero.GroupId = 1;
		EngineHost.Frame();
		ReadCacheTexture2D.GetTexture2D("ghost_anim", out strip);
		Assert.Same(strip, hero.GetComponent<SpriteRenderer>().sprite.texture);
		// Changing the group switches to the ghost strip but keeps the same frame position.
		Assert.Equal(64, hero.GetComponent<SpriteRenderer>().sprite.rect.x);
	}

	[Fact]
	public void SkillPanelTakesSkillsWithoutButtonsAndGoesWithItsScene()
	{
		Game.Play();
		// UpHeroCopper(0) turns off the first scene's Buy button, which is then kept to show that
		// later copper does not reach it.
		HeroSkillView.UpHeroCopper(0);
		Button old = GameObject.Find("Canvas/Hero/List/Skill(Clone)/Buy").GetComponent<Button>();
		Assert.False(old.interactable);
		// Five quick-use buttons for the seven skills: 14106 and 14107 have none.
		MainContext context = Game.Play(() =>
		{
			foreach (Transform b in GameObject.Find("Canvas/SkillBar").transform.Cast<Transform>().Skip(5).ToList())
			{
				UnityEngine.Object.DestroyImmediate(b.gameObject);
			}
		});
		IHeroModel hero = context.Get<IHeroModel>();
		// The copper covers 34 levels plus 10100 more for buying the skill.
		Fresh.Copper(context, hero.multiUpMoney(34) + 10100);
		context.Get<HeroActionSignal>().Dispatch(GameEvent.UP_HERO_LEVEL, 34);
		context.Get<HeroSkillSignal>().Dispatch(GameEvent.SkillEvent.Buy, "14106");
		// The sixth skill row is 14106's, and after the purchase its level reads 1.
		Transform row = GameObject.Find("Canvas/Hero/List").transform.Cast<Transform>().Where(t => t.name == "Skill(Clone)").ElementAt(5);
		Assert.Equal("1", row.Find("Level").GetComponent<Text>().text);
		// The copper reaches the live scene's rows only.
		Assert.True(GameObject.Find("Canvas/Hero/List/Skill(Clone)/Buy").GetComponent<Button>().interactable);
		Assert.False(old.interactable);
		// The rebirth resets the panel and goes on to the stage switch.
		var switches = new List<bool>();
		context.Get<SwitchScenesSignal>().AddListener(switches.Add);
		context.Get<HeroSkillSignal>().Dispatch(GameEvent.SkillEvent.Use, "14107");
		Assert.Equal(new[] { false }, switches);
	}

	[Fact]
	public void InfoPopupsShowTheChosenItemOnly()
	{
		IPartnersModel partners = Game.Play().Get<IPartnersModel>();
		partners.SyncServerData(new ServerPartnersModel { id = "13101", level = 5, resetlevel = 2005 });
		PartnerInfo.Show(partners.GetPlayerPartner("13101"), partners.GetPartnerConfigById("13101"));
		Assert.Equal("重生次数:2", Game.Text("Canvas/PartnerInfo/ResetLevel"));
		// A partner not yet recruited has no rebirths.
		PartnerInfo.Show(null, partners.GetPartnerConfigById("13102"));
		Assert.Equal("", Game.Text("Canvas/PartnerInfo/ResetLevel"));
		// An ability with no icon in the cache still opens its popup.
		QuakInfo.Show(new QuakeConfig.Quake { id = "15199", name = "沙" }, 1);
		Assert.Equal("沙", Game.Text("Canvas/QuakInfo/Name"));
		Assert.True(GameObject.Find("Canvas/QuakInfo").GetComponent<WindowManager>().isShow);
	}

	[Fact]
	public void DeadPartnerAndExpiredItemAreOfferedForTheirIngots()
	{
		MainContext context = Game.Play();
		IHeroModel hero = context.Get<IHeroModel>();
		IPartnersModel partners = context.Get<IPartnersModel>();
		// Dead, with the ingots to revive it but no copper to recruit: its row revives it.
		Fresh.Copper(context, partners.GetPartnerConfigById("13101").startPrice);
		context.Get<PartnerSignal>().Dispatch(GameEvent.PartnersEvent.Buy, "13101", 1);
		IPartners p = partners.GetPlayerPartner("13101");
		p.setDeath();
		hero.AddIngot((long)p.RevivePrice());
		// After 0.6 s the row has switched to offering the revive.
		EngineHost.Run(0.6f);
		Game.Click("Canvas/Partners/List/Partner(Clone)/Buy");
		Assert.False(p.isDeath);
		// Reviving spends exactly the ingots that were given.
		Assert.Equal(0, hero.ingot);
		// An expired 16104 is offered again only when the ingots cover it.
		context.Get<IPropsMode>().logEndTime["16104"] = DateTime.Now.AddSeconds(-1);
		EngineHost.Run(0.1f);
		// With no ingots left, the expired item's Buy button is off.
		Assert.False(GameObject.Find("Canvas/Shop/Items/16104/Buy").GetComponent<Button>().interactable);
	}

	[Fact]
	public void PartnerRowsAndPollKeepInStepAndEndWithTheirScene()
	{
		// The first scene's hero is kept, to show that the new scene's poll does not touch it.
		IHeroModel old = Game.Play().Get<IHeroModel>();
		MainContext context = Game.Play();
		IHeroModel hero = context.Get<IHeroModel>();
		IPartnersModel partners = context.Get<IPartnersModel>();
		// Showing the offered 13101 again replaces its row.
		PartnersUIView rows = GameObject.Find("Canvas/Partners/List").GetComponent<PartnersUIView>();
		int count = rows.transform.childCount;
		rows.ShowNoBuyPartners(partners.GetPartnerConfigById("13101"));
		EngineHost.Frame();
		// The child count stays the same, so the old row was replaced rather than a second one
		// added.
		Assert.Equal(count, rows.transform.childCount);
		// An open partner missing from the model does not stop the poll that files partners.
		hero.openPartners.Add("13102");
		// Half a second of polling with a partner missing from the model must not stop the poll.
		EngineHost.Run(0.5f);
		hero.openPartners.Remove("13102");
		partners.Add("13101", 1, 1);
		hero.openPartners.Add("13101");
		old.openPartners.Add("13101");
		EngineHost.Run(0.5f);
		// The new scene's poll files 13101 as alive, while the old hero's list stays empty.
		Assert.Contains("13101", hero.alivePartners);
		// The first scene's poll ended with it.
		Assert.Empty(old.alivePartners);
	}
}
