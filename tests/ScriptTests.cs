/*
 * Each test's constructor wipes PlayerPrefs and both static booster flags. Open then stores a
 * starting balance before building a new Example, which clears the scene and starts the scripts.
 * The helpers compare the shown buttons, the active truck and its four stat bars with the menu's
 * arrays. The scene list, Time.time and AdColony's counters are static, so tests share them, and
 * each Example rebuilds the scene and sets videos back to 3.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays one thing the scripts do through the example's scene and commands, as a player would.
public class ScriptTests
{
	/// <summary>
	/// SendMessage reaches its private Damage through reflection, and damage sums every amount
	/// sent.
	/// </summary>
	class Crate : MonoBehaviour
	{
		public float damage;
		void Damage (float amount) { damage += amount; }
	}

	public ScriptTests ()
	{
		PlayerPrefs.DeleteAll ();
		// These flags are static, so a boost from one test would otherwise show in the next.
		SpeedBooster.SpdBster = SpeedBooster.RoollerStnt = false;
	}

	static Example Open (int balance)
	{
		// Stored before the Example is built, so the scripts can read it when they start.
		PlayerPrefs.SetInt ("MyScore", balance);
		return new Example ();
	}

	static void AssertShown (Example game, bool play, bool unable, bool buy)
	{
		Assert.Equal (new[] { play, unable, buy }, new[] { game.play.activeSelf, game.unable.activeSelf, game.buy.activeSelf });
	}

	static void AssertTruck (Example game, int truck)
	{
		Assert.Equal (game.menu.Vehicle.Select ((v, i) => i == truck), game.menu.Vehicle.Select (v => v.activeSelf));
		// A bar scales to a tenth of its stat, so Monster's Accel 7 gives 0.7.
		Assert.Equal (game.menu.Accel[truck] / 10f, game.accel.localScale.x);
		Assert.Equal (game.menu.TopSpeed[truck] / 10f, game.topSpeed.localScale.x);
		Assert.Equal (game.menu.Controlling[truck] / 10f, game.controls.localScale.x);
		Assert.Equal (game.menu.Nitro[truck] / 10f, game.nitro.localScale.x);
	}

	[Fact]
	public void MenuOpensOnTheOwnedFirstTruck ()
	{
		StringWriter log = new StringWriter ();
		// Redirected before Open, so whatever is written while the scene starts ends up in log.
		Console.SetOut (log);
		Example game = Open (40);
		Assert.Equal ("40", game.money.text);
		Assert.Equal ("Free", game.price.text);
		AssertShown (game, true, false, false);
		AssertTruck (game, 0);
		Assert.Contains ("TruckSelection", log.ToString ());
	}

	[Fact]
	public void BrowsingWrapsAndShowsEachTrucksPriceStatsAndLock ()
	{
		Example game = Open (0);
		game.Do ("next");
		Assert.Equal ("100", game.price.text);
		AssertTruck (game, 1);
		AssertShown (game, false, true, false);
		game.Do ("prev");
		// From truck 1, two steps back wrap past 0 to the last truck.
		game.Do ("prev");
		Assert.Equal ("250", game.price.text);
		AssertTruck (game, 2);
		game.Do ("next");
		AssertTruck (game, 0);
		AssertShown (game, true, false, false);
	}

	[Fact]
	public void BuyingTakesThePriceAndKeepsTheTruckOwned ()
	{
		Example game = Open (150);
		game.Do ("next");
		// With 150 and a price of 100, both the lock notice and the buy button show.
		AssertShown (game, false, true, true);
		game.Do ("buy");
		Assert.Equal ("50", game.money.text);
		Assert.Equal (50, PlayerPrefs.GetInt ("MyScore"));
		AssertShown (game, true, false, false);
		game.Do ("prev");
		game.Do ("next");
		AssertShown (game, true, false, false);
		// The buy button is hidden now, so Do skips the purchase and the balance stays 50.
		game.Do ("buy");
		Assert.Equal (50, PlayerPrefs.GetInt ("MyScore"));
	}

	[Fact]
	public void PlayingLoadsTheLevelWithTheShownTruck ()
	{
		Example game = Open (150);
		game.Do ("next");
		game.Do ("buy");
		game.Do ("play Level1");
		Assert.Equal ("Dumper", SelectionMenu.SelectedVehicle);
		Assert.True (game.loading.activeSelf);
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void RewardedVideoPaysTheRewardAndPopsTheCoins ()
	{
		Example game = Open (0);
		game.Do ("next");
		game.Do ("video");
		Assert.Equal ("100", game.money.text);
		AssertShown (game, false, true, true);
		Animator coins = game.money.GetComponent<Animator> ();
		RectTransform scale = game.money.GetComponent<RectTransform> ();
		// This runs seven frames (0.109375 s), and wait 1.1 below adds 71 more.
		game.Do ("wait 0.1");
		Assert.True (coins.enabled);
		// Where the pop-up's animation leaves them.
		scale.localScale = new Vector3 (2, 2, 1);
		game.money.color = default;
		game.Do ("wait 1.1");
		Assert.False (coins.enabled);
		Assert.Equal (1f, scale.localScale.x);
		Assert.Equal (Color.white, game.money.color);

		// With no videos left, the stub reports none available, so nothing is paid.
		AdColony.videos = 0;
		game.Do ("video");
		Assert.Equal ("No Video Available", game.adColony.text);
		Assert.Equal ("100", game.money.text);
	}

	[Fact]
	public void TouchPedalsAndSteeringDriveTheAxes ()
	{
		Example game = Open (0);
		TouchInputManager touch = game.touch;
		// 2 × 1/64 = 1/32, the axis change expected in one frame.
		float step = Example.Sensitivity * Example.Frame;
		game.Do ("press race");
		Engine.Step (Example.Frame);
		Assert.Equal (step, touch.GetAxis ("Vertical"));
		// 64 frames, twice the 32 needed to go from 0 to 1.
		game.Do ("wait 1");
		Assert.Equal (1f, touch.GetAxis ("Vertical"));
		game.Do ("press right");
		Engine.Step (Example.Frame);
		Assert.Equal (step, touch.GetAxis ("Horizontal"));
		game.Do ("release right");
		Engine.Step (Example.Frame);
		// The test expects the axis back at 0 one frame after release, starting from 1/32.
		Assert.Equal (0f, touch.GetAxis ("Horizontal"));
		game.Do ("press left");
		Engine.Step (Example.Frame);
		Assert.Equal (-step, touch.GetAxis ("Horizontal"));
		game.Do ("release left");
		game.Do ("release race");
		game.Do ("wait 1");
		Assert.Equal (0f, touch.GetAxis ("Vertical"));
		game.Do ("press brake");
		game.Do ("wait 1");
		Assert.Equal (1f, touch.GetAxis ("Jump"));
		Assert.Equal (0f, touch.GetAxis ("Roll"));
	}

	[Fact]
	public void OnlyTheTruckBoostsOnAPad ()
	{
		Example game = Open (0);
		// The entering object is tagged Player, not TruckCollider, and the test expects neither
		// flag to be set.
		game.Do ("enter roller Player");
		Assert.False (SpeedBooster.SpdBster || SpeedBooster.RoollerStnt);
		game.Do ("enter pad");
		Assert.True (SpeedBooster.SpdBster);
		Assert.False (SpeedBooster.RoollerStnt);
		game.Do ("enter roller");
		Assert.True (SpeedBooster.RoollerStnt);
	}

	[Fact]
	public void TheColliderSendsDamageToWhatItHits ()
	{
		Example game = Open (0);
		Crate crate = new GameObject ("Crate").AddComponent<Crate> ();
		crate.gameObject.AddComponent<Collider> ();
		game.Do ("hit Crate");
		Assert.Equal (1f, crate.damage);
		// Do returns true for any active object that has a collider, whatever the scripts then do
		// with it.
		Assert.True (game.Do ("hit TruckCollider"));
	}
}
