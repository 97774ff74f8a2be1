/*
 * Builds single fight-screen prefabs from Prefabs/Fight and checks what each one shows for given
 * input: cash stacks and the cash bar by share of the starting cash, card faces, black hole sort
 * orders and animation phases, the treasure animation slot, texture offsets and how a fight panel
 * closes. Every test calls Scene.Start(false) before creating a piece, so the pieces come up
 * without a login. TipPanel reaches AbsFightPanelBeh's AutoDisappear and GetUIFightScene through
 * public wrappers and counts ResetUIData calls. This lets the last test see when a close really
 * happens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightPieceTests
{
	/// <summary>
	/// Minimal concrete panel: Disappear starts the base AutoDisappear coroutine on this behaviour,
	/// and Scene returns what GetUIFightScene finds from the panel's place in the hierarchy.
	/// </summary>
	class TipPanel : AbsFightPanelBeh
	{
		/// <summary>
		/// Counts ResetUIData calls; the panel test expects exactly one per real close and none for
		/// a close on a hidden panel.
		/// </summary>
		public int resets;
		public void Disappear(float seconds) { StartCoroutine(AutoDisappear(seconds)); }
		public UIFightSceneBeh Scene() { return GetUIFightScene(); }
		public override void ResetUIData() { resets++; }
	}

	/// <summary>
	/// Instantiates the prefab at Prefabs/Fight/&lt;view&gt; and takes T from its root object, so T
	/// must sit on that root and not on a child.
	/// </summary>
	static T Create<T>(string view) where T : Component
	{
		return Host.Create("Prefabs/Fight/" + view).GetComponent<T>();
	}

	[Fact]
	public void CashShowsStacksByItsShareOfTheStartingCash()
	{
		Scene.Start(false);
		CashBeh cash = Create<CashBeh>("Cash");
		cash.initCash = 100;
		// With initCash 100, a value of 50 shows 12 stacks, 30 shows 7, and 100 shows 23; 250 also
		// shows 23, so the count stops at the full stack set once the starting cash is reached.
		foreach ((int value, int stacks) in new[] { (50, 12), (30, 7), (100, 23), (250, 23) })
		{
			cash.CurCash = value;
			Assert.Equal(stacks, cash.cashSpriteArr.Count(s => s.gameObject.activeSelf));
		}
		// Zero cash hides the whole piece, and any positive value shows it again.
		cash.CurCash = 0;
		Assert.False(cash.gameObject.activeSelf);
		cash.CurCash = 1;
		Assert.True(cash.gameObject.activeSelf);
	}

	[Fact]
	public void CashBarIsHiddenThenSilverThenGold()
	{
		Scene.Start(false);
		CashBarBeh bar = Create<CashBarBeh>("CashBar");
		bar.initCash = 100;
		// With initCash 100, 199 is hidden, 200 to 399 use SilverBar and 400 uses GoldBar, so the
		// steps fall at two and four times the starting cash.
		foreach ((int value, string sprite) in new[] { (199, null), (200, "SilverBar"), (399, "SilverBar"), (400, "GoldBar") })
		{
			bar.CurCash = value;
			Assert.Equal(sprite != null, bar.gameObject.activeSelf);
			// The shown sprite name is read from the collection's name list at the sprite's
			// current id.
			if (sprite != null) Assert.Equal(sprite, bar.barSprite.Collection.spriteNames[bar.barSprite.spriteId]);
		}
	}

	[Fact]
	public void CardShowsItsIconOrTheBackAndHidesForNoCard()
	{
		Scene.Start(false);
		CardBeh card = Create<CardBeh>("Card");
		// The id "3" becomes the suffix of Battle_Icon_ChanceCard3; the back uses one shared
		// sprite whatever the id.
		card.ShowCard("3");
		Assert.True(card.gameObject.activeSelf);
		Assert.Equal("Battle_Icon_ChanceCard3", card.cardSprite.Collection.spriteNames[card.cardSprite.spriteId]);
		card.ShowCardBack("3");
		Assert.Equal("Battle_Icon_ChanceCardBack", card.cardSprite.Collection.spriteNames[card.cardSprite.spriteId]);
		// A null id hides the card entirely.
		card.ShowCard(null);
		Assert.False(card.gameObject.activeSelf);
	}

	[Fact]
	public void ExportGlowSortsTenAboveItsSprite()
	{
		Scene.Start(false);
		BlackHoleExportBeh export = Create<BlackHoleExportBeh>("BlackHoleExport");
		export.Show(new Vector3(1, 2, 0), 5);
		Assert.True(export.gameObject.activeSelf);
		Assert.Equal(5, export.exportSprite.SortingOrder);
		// The glow's order is the given order plus 10: 5 becomes 15, so the glow always draws
		// above the export sprite.
		Assert.Equal(15, export.exportGlowSprite.SortingOrder);
	}

	[Fact]
	public void EntranceAppearsThenLoopsUntilClosed()
	{
		Scene.Start(false);
		BlackHoleEntranceBeh hole = Create<BlackHoleEntranceBeh>("BlackHoleEntrance");
		hole.Show(new Vector3(1, 2, 0), 5);
		// Right after Show only the appear animator plays, but the looping animator already
		// carries the given sort order of 5.
		Assert.Equal((true, false, 5), (hole.appearAnimator.gameObject.activeSelf, hole.entranceAnimator.gameObject.activeSelf, hole.entranceAnimator.Sprite.SortingOrder));
		// After 0.6 s the appear phase is over and the looping animator has replaced it.
		Host.Run(0.6f);
		Assert.Equal((false, true), (hole.appearAnimator.gameObject.activeSelf, hole.entranceAnimator.gameObject.activeSelf));
		hole.Close();
		Assert.False(hole.gameObject.activeSelf);
	}

	[Fact]
	public void TreasureAnimIsPlacedAtItsSlot()
	{
		Scene.Start(false);
		DrawTreasureAnimScript draw = Create<DrawTreasureAnimScript>("DrawTreasureAnim");
		draw.DrawTreasureAnim(2);
		Transform anim = draw.transform.Find("drawTreasureAnim");
		// Slot 2 puts the animation child at (300, -200, 0) in the piece's local space.
		Assert.Equal(new Vector3(300, -200, 0), anim.localPosition);
		Assert.NotNull(anim.GetComponent<tk2dSpriteAnimator>());
	}

	[Fact]
	public void TextureAdapterShiftsTheShownRegionByItsOffsets()
	{
		Scene.Start(false);
		UITextureAdapter adapter = Create<UITextureAdapter>("TextureAdapter");
		adapter.offsetX = 0.25f;
		adapter.offsetY = 0.5f;
		// One frame lets the adapter copy its offsets into uvRect; the offsets move the region's
		// origin while its size stays 1 by 1.
		Host.Step();
		Assert.Equal(new Rect(0.25f, 0.5f, 1, 1), adapter.uiTex.uvRect);
	}

	[Fact]
	public void PanelClosesAtTheEndOfTheFrameAndAllowsTouchesAgain()
	{
		Scene.Start(false);
		GameObject scene = Host.Create("Prefabs/Fight/FightScene");
		TipPanel panel = new GameObject("Tip").AddComponent<TipPanel>();
		// The panel must sit under UIFightScene for GetUIFightScene to find the same object as the
		// scene singleton.
		panel.transform.parent = scene.transform.Find("UIFightScene");
		Host.Step();
		Assert.Same(UIFightSceneBeh.Instance(), panel.Scene());
		// Touch is turned off first so the test can see Close turn it back on.
		TileLayerBeh.Instance().IsAllowedTouch = false;
		panel.Close();
		// Close only takes effect at the end of the frame, so the panel is still active straight
		// after the call.
		Assert.True(panel.gameObject.activeSelf);
		Host.Step();
		Assert.False(panel.gameObject.activeSelf);
		Assert.True(TileLayerBeh.Instance().IsAllowedTouch);
		Assert.Equal(1, panel.resets);
		// A hidden panel is left alone.
		panel.Close();
		Assert.Equal(1, panel.resets);

		panel.Show();
		// With a 2 s disappearance the panel is still up at 1.9 s and gone by 2.1 s.
		panel.Disappear(2f);
		Host.Run(1.9f);
		Assert.True(panel.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.False(panel.gameObject.activeSelf);

		// Closing at once drops the pending disappearance.
		panel.Show();
		panel.Disappear(1f);
		// CloseImmediately hides the panel at once and stops the pending disappearance: the panel
		// shown again stays up past the old 1 s deadline.
		panel.CloseImmediately();
		Assert.False(panel.gameObject.activeSelf);
		panel.Show();
		Host.Run(1.5f);
		Assert.True(panel.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}
