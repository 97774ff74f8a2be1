/*
 * Opens the AI window from the fight tier screen so the shared map selector shows, then turns it
 * with the arrow buttons, drags and the debug GUI. The tests check slot order, the map type and
 * map id in RoomModule, the description text and the help panels. Slots joins the left, middle and
 * right slot names so one string shows the carousel's order. The middle slot is the one that sets
 * the chosen map.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MapTests
{
	// The AI window, opened from the fight tier screen as the main screen's fight button does; it shows the map selector.
	static GameObject OpenMapPanel()
	{
		Scene.Start();
		Scene.Login();
		WindowManagerBeh.Instance().PushWindow(Window.FightLevel);
		Player.Click("OnAIClick");
		// A short run lets the AI window finish opening before the selector is returned.
		Host.Run(0.1f);
		return WindowCommonUI.Instance().selectMapPanel.gameObject;
	}

	static string Slots()
	{
		UISelectMapBeh s = UISelectMapBeh.Instance();
		return s.leftMap.name + " " + s.middleMap.name + " " + s.rightMap.name;
	}

	[Fact]
	public void ArrowsTurnTheCarouselAndPickTheMap()
	{
		OpenMapPanel();
		UISelectMapBeh s = UISelectMapBeh.Instance();
		// The carousel opens as Star, World, Random with World in the middle.
		Assert.Equal("Star World Random", Slots());
		Player.Click("LeftBtnClick");
		// Both arrows are disabled while a turn runs, so a second click cannot start another turn.
		Assert.False(s.leftBtn.isEnabled || s.rightBtn.isEnabled);
		Host.Run(0.35f);
		// The tweens have ended; the slots are read only at 0.5 s.
		Assert.Equal(new Vector3(-250, 0, 0), GameObject.Find("World").transform.localPosition);
		Assert.Equal(1f, GameObject.Find("Random").GetComponent<UISprite>().alpha);
		Assert.Equal("Star World Random", Slots());
		Host.Run(0.2f);
		// After 0.5 s the names are re-read: a left click shifts every map one slot left, so
		// Random is now in the middle.
		Assert.Equal("World Random Star", Slots());
		Assert.True(s.leftBtn.isEnabled && s.rightBtn.isEnabled);
		Assert.Equal(MapType.Random, RoomModule.Instance().mapType);
		Player.Click("RightBtnClick");
		Host.Run(0.6f);
		Assert.Equal(MapType.World, RoomModule.Instance().mapType);
		// World on battle 3 is map 302 and Star is 301.
		Assert.Equal("302", RoomModule.Instance().mapID);
		Player.Click("RightBtnClick");
		Host.Run(0.6f);
		// From the first item the last one wraps round to the left.
		Assert.Equal("Random Star World", Slots());
		Assert.Equal(MapType.Star, RoomModule.Instance().mapType);
		Assert.Equal("301", RoomModule.Instance().mapID);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheRandomMapCanBeAnyOfTheBattlesMaps()
	{
		OpenMapPanel();
		HashSet<string> picked = new HashSet<string>();
		// Two maps: twenty picks miss one of them once in half a million runs.
		for (int i = 0; i < 20; i++)
		{
			Player.Click("LeftBtnClick");
			Host.Run(0.6f);
			picked.Add(RoomModule.Instance().mapID);
			Player.Click("RightBtnClick");
			Host.Run(0.6f);
		}
		// A random pick resolves to one of the battle's two real maps, 301 or 302.
		Assert.Equal(new HashSet<string> { "301", "302" }, picked);
	}

	[Fact]
	public void DraggingPicksTheMapTypeWithItsTextAndHelp()
	{
		GameObject panel = OpenMapPanel();
		SelectMapBeh select = panel.GetComponent<SelectMapBeh>();
		UIMapController drag = UIMapController.Instance();
		// The selector opens on World, whose description is shown.
		Assert.Equal("World Map: buy the world's great cities", select.mapDesLabel.text);
		// A positive drag moves from World to Star, and the help button is hidden while dragging.
		drag.OnDrag(20);
		Assert.False(select.helpBtn.gameObject.activeSelf);
		drag.OnDragEnd();
		Assert.Equal(MapType.Star, RoomModule.Instance().mapType);
		Assert.Equal("Star Map: buy planets among the stars", select.mapDesLabel.text);
		Assert.True(select.helpBtn.gameObject.activeSelf);
		Player.Click("HelpBtnClick");
		Assert.Contains("starTitleLabel: Star Map", Player.Screen());
		Player.Click("CloseBtnClick");
		Assert.False(select.starHelpPanel.gameObject.activeSelf);
		// A further positive drag goes from Star to Random, which has no help button.
		drag.OnDrag(20);
		drag.OnDragEnd();
		Assert.Equal(MapType.Random, RoomModule.Instance().mapType);
		Assert.Equal("Random Map: a map picked for you", select.mapDesLabel.text);
		Assert.False(select.helpBtn.gameObject.activeSelf);
		// Two negative drags walk back from Random through Star to World.
		drag.OnDrag(-20);
		drag.OnDragEnd();
		drag.OnDrag(-20);
		drag.OnDragEnd();
		Player.Click("HelpBtnClick");
		Assert.Equal(MapType.World, RoomModule.Instance().mapType);
		Assert.Contains("worldMapDes03: Land on chance tiles to draw cards", Player.Screen());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheDebugHelperSelectsASlotAndShowsTheCurrentId()
	{
		OpenMapPanel();
		// Selecting slot 0 through the debug GUI shows the Star sprite.
		Host.GuiInput.Type(0, "0");
		Host.GuiInput.Press("Specify item");
		Host.Step();
		Assert.Equal("StarMap", UIMapController.Instance().mapSprite.spriteName);
		Host.GuiInput.Press("get current");
		Host.Run(0.1f);
		// Shown holds every value the debug GUI displayed; the last entry is the current index.
		Assert.Equal("0", Host.GuiInput.Shown[^1]);
		// A positive drag from index 0 wraps to index 2, as Star went to Random above.
		UIMapController.Instance().OnDrag(10);
		UIMapController.Instance().OnDragEnd();
		Host.Step();
		Assert.Equal("2", Host.GuiInput.Shown[^1]);
		// Its handler is added beside SelectMapBeh's, which still runs.
		Assert.Equal(MapType.Random, RoomModule.Instance().mapType);
	}
}
