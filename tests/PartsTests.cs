/*
 * Tests load the Game scene through Play and Host, step a few frames, then check single
 * components: reel result codes, the bet slot image, blinking labels, button listeners, the
 * duplicate-process check and reel symbol removal. Play.Start resets the engine and game state,
 * and stepping 0.02 s afterwards lets the components' start-up code run before they are read. The
 * last test skips the scene and uses Host.Reset and Host.Step directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The game scene's parts and the rules the jobs rest on.</summary>
public class PartsTests
{
	[Fact]
	public void ResultCodesForceTheirLineAnUnknownCodeLeavesItRandomAndNoCodePicksTheMultiplier()
	{
		Play.Start("Game");
		Play.Frames(0.02f);
		var code = Play.Find("Reels").GetComponent<STReelResultCode>();
		bool top, middle, bottom;
		int[] reels = code.GetReelArray("0D0Z", out top, out middle, out bottom);
		// Index 0 holds the multiplier, so the reel symbols are checked from index 2 on.
		Assert.Equal(new[] { 4, 4, 4, 4 }, reels.Skip(2).Take(4));
		Assert.True(top);
		Assert.False(middle || bottom);

		reels = code.GetReelArray(string.Empty, out top, out middle, out bottom);
		Assert.Contains(reels[0], new[] { 1, 2, 3, 5 });
		Assert.False(top || middle || bottom);
		Assert.All(reels.Skip(2).Take(12), n => Assert.InRange(n, 0, 9));
		// In Event mode the multiplier is fixed at 2 rather than picked at random.
		code.gameMode = STGameMode.Event;
		Assert.Equal(2, code.GetReelArray(string.Empty, out top, out middle, out bottom)[0]);

		// setMixing keeps the first character and shuffles the rest, so the tail is sorted to make
		// the check independent of the order.
		string mixed = code.setMixing("X123");
		Assert.Equal('X', mixed[0]);
		Assert.Equal("123", string.Concat(mixed.Skip(1).OrderBy(c => c)));
	}

	[Fact]
	public void BetSlotShowsTheImageOfItsMultiplierAndHidesAtZero()
	{
		Play.Start("Game");
		Play.Frames(0.02f);
		var bet = Play.Find("BetSlot").GetComponent<BetSlotCtrl>();
		Assert.False(bet.betSlot.enabled);
		bet.betMulti = 2;
		bet.SetBetting();
		Assert.True(bet.betSlot.enabled);
		Assert.Equal("bet2", bet.betSlot.sprite.name);
		bet.betMulti = 0;
		bet.SetBetting();
		Assert.False(bet.betSlot.enabled);
	}

	[Fact]
	public void LabelsBlinkHalfAPeriodOnAndOffAndTheSecondStopsAfterFourPeriods()
	{
		Play.Start("Game");
		var insert = Play.Find("InsertCoin");
		var blink = insert.GetComponent<CrBaseOnOff>();
		// The checks at 0.3, 0.7 and 1.1 s fall in alternating halves of the blink period, so the
		// text reads on, off, then on again.
		Play.Frames(0.3f);
		Assert.True(insert.GetComponent<Text>().enabled);
		Play.Frames(0.4f);
		Assert.False(insert.GetComponent<Text>().enabled);
		Play.Frames(0.4f);
		Assert.True(insert.GetComponent<Text>().enabled);
		Assert.Equal(1f, blink.GetCounter());
		Play.Frames(0.5f);
		// Stopping shows the text and zeroes the counter, whatever phase the blink was in.
		blink.SetAction(false);
		Assert.True(insert.GetComponent<Text>().enabled);
		Assert.Equal(0f, blink.GetCounter());

		var bonus = Play.Find("BonusTime").GetComponent<CrBaseOnOff2>();
		Assert.True(Play.Until(() => !bonus.action, 6f));
		// Time.time counts from the scene start, so this window includes the frames stepped above.
		Assert.InRange(Time.time, 4f, 4.2f);
		Assert.True(bonus.GetComponent<Text>().enabled);
	}

	[Fact]
	public void ButtonListenersKeepTheHeldFlagAndPlayTheirClick()
	{
		Play.Start("Game");
		Play.Frames(0.02f);
		var spin = Play.Find("SpinButton").GetComponent<KeyButtonListener>();
		spin.OnPointerDown(new PointerEventData());
		Assert.True(spin.pressed);
		Assert.True(Play.Printed("[sound] button_click"));
		spin.OnPointerUp(new PointerEventData());
		Assert.False(spin.pressed);
		var sub = Play.Find("SubMenuButton").GetComponent<KeyButtonListener2>();
		sub.OnPointerDown(new PointerEventData());
		Assert.True(sub.pressed);
		Host.Click("ExitButton");
		Assert.True(Play.Printed("[sound] exit_open"));
	}

	[Fact]
	public void DuplicateProcessCheckReadsTheProcessListAndSaysNo()
	{
		Play.Start("Game");
		Play.Frames(0.02f);
		// Output must hold an exact "CheckProcess" line, logged during start-up.
		Assert.Contains("CheckProcess", Host.Output);
		Assert.False(Play.Find("Global").GetComponent<CheckProcess>().CheckDuplicateProcess());
	}

	[Fact]
	public void ReelSymbolIsRemovedOnceBelowMinus200()
	{
		Host.Reset();
		var below = new GameObject("below");
		below.AddComponent<CrReelObjCtrl>();
		((RectTransform)below.transform).anchoredPosition = new Vector2(0f, -201f);
		var above = new GameObject("above");
		above.AddComponent<CrReelObjCtrl>();
		((RectTransform)above.transform).anchoredPosition = new Vector2(0f, -199f);
		// One step runs each Update once, so a position of -201 is removed and -199 is kept.
		Host.Step(0.02f);
		Assert.Equal(new[] { above }, Host.Objects);
	}
}
