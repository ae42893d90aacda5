// Plays the engine's part: builds the truck-selection scene the way the scripts look it up, wakes
// and starts it, then passes on what a player does, one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Example
{
	// A frame of 1/64 s, so that frame times add up exactly.
	public const float Frame = 1 / 64f;
	/// <summary>
	/// Passed as the rate to every pedal and steering call. The tests expect an axis to move
	/// Sensitivity × Frame = 2 × 1/64 = 1/32 per frame, so going from 0 to 1 takes 32 frames, half
	/// a second.
	/// </summary>
	public const float Sensitivity = 2f;
	/// <summary>
	/// Printed in place of the screen whenever Do returns false.
	/// </summary>
	const string Usage = "commands: next, prev, buy, video, play LEVEL, wait SECONDS, press|release race|reverse|brake|left|right, enter pad|roller [TAG], hit NAME";

	public SelectionMenu menu;
	public TouchInputManager touch;
	public SpeedBooster pad, roller;
	public DistrucableObjectCheck check;
	public Text adColony, price, money;
	public GameObject play, unable, buy, loading;
	public RectTransform accel, topSpeed, controls, nitro;
	/// <summary>
	/// The touch buttons now held, by name. It is a set, so pressing one twice counts it once.
	/// </summary>
	HashSet<string> pressed = new HashSet<string> ();

	// The one setup of the scene, for the example and the tests alike.
	public Example ()
	{
		// Must run before anything is built: it clears GameObject.scene, and each new GameObject
		// adds itself to that list. Without it, objects from an earlier Example, such as a
		// previous test's, would stay findable.
		Application.LoadLevel ("TruckSelection");
		// Otherwise a Fire1 held by an earlier Example's buttons would carry over.
		Input.held.Clear ();
		adColony = new GameObject ("Txt_AdColony").AddComponent<Text> ();
		price = new GameObject ("PriceOfCar").AddComponent<Text> ();
		money = new GameObject ("PlayersMoneyPref").AddComponent<Text> ();
		money.gameObject.AddComponent<RectTransform> ();
		money.gameObject.AddComponent<Animator> ().enabled = false;
		play = new GameObject ("Play");
		unable = new GameObject ("UnabletoPurchase");
		buy = new GameObject ("BuyNowBtn");
		accel = new GameObject ("CurAccel").AddComponent<RectTransform> ();
		topSpeed = new GameObject ("CurTSpeed").AddComponent<RectTransform> ();
		controls = new GameObject ("CurControls").AddComponent<RectTransform> ();
		nitro = new GameObject ("CurNitro").AddComponent<RectTransform> ();
		loading = new GameObject ("LoadingScreen");
		loading.SetActive (false);

		menu = new GameObject ("SelectionMenu").AddComponent<SelectionMenu> ();
		menu.gameObject.AddComponent<AudioSource> ();
		menu.LoadingScreen = loading;
		// Only the first truck starts active. Screen names the first active one, and its First
		// throws if none is.
		menu.Vehicle = new GameObject[] { new GameObject ("Monster"), new GameObject ("Dumper"), new GameObject ("Tanker") };
		menu.Vehicle[1].SetActive (false);
		menu.Vehicle[2].SetActive (false);
		// These five arrays are indexed like Vehicle. The tests expect each stat bar's x scale to
		// be the stat over ten, so Accel 7 gives 0.7.
		menu.prices = new int[] { 1, 100, 250 };
		menu.Accel = new int[] { 7, 5, 9 };
		menu.TopSpeed = new int[] { 6, 8, 10 };
		menu.Controlling = new int[] { 5, 4, 6 };
		menu.Nitro = new int[] { 3, 7, 8 };

		new GameObject ("GoogleAnalytics").AddComponent<GoogleAnalytics> ();
		touch = new GameObject ("TouchInputManager").AddComponent<TouchInputManager> ();
		new GameObject ("TruckCollider") { tag = "TruckCollider" }.AddComponent<Collider> ();
		pad = new GameObject ("SpeedBooster").AddComponent<SpeedBooster> ();
		roller = new GameObject ("Roller") { tag = "Roller" }.AddComponent<SpeedBooster> ();
		check = new GameObject ("DistrucableObject").AddComponent<DistrucableObjectCheck> ();
		check.gameObject.AddComponent<Collider> ();
		// The AdColony stub then has three rewarded videos, each paying 100.
		AdColony.videos = 3;
		AdColony.reward = 100;

		// Must come last. It wakes and starts only behaviours already on active objects, Awake on
		// all of them and then Start on all, so the scripts' lookups find every object above.
		// Objects made later, as by enter or by a test, are never woken.
		Engine.Start ();
	}

	// Does what the command says; false when it is no command.
	public bool Do (string line)
	{
		// RemoveEmptyEntries lets spaces repeat. A blank line leaves no words and falls through to
		// the final false.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		float seconds;
		switch (words.Length > 0 ? words[0] : "") {
		case "next": menu.NextVehicle (); return true;
		case "prev": menu.PreviousVehicle (); return true;
		// A click on a hidden button does nothing.
		case "buy": if (buy.activeSelf) menu.BuyVehicleNow (); return true;
		case "video": menu.WatchVideoFun (); return true;
		case "play":
			if (arg == "")
				return false;
			// As with buy, a hidden Play button makes this do nothing, yet it still counts as a
			// command.
			if (play.activeSelf)
				menu.LoadLevel (arg);
			return true;
		case "wait":
			if (!float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				return false;
			// Steps whole frames until t reaches seconds, so a partial frame rounds up. For
			// example, wait 0.1 runs 7 frames (0.109375 s), since 6/64 = 0.09375 is still short.
			// Zero or a negative value runs none.
			for (float t = 0; t < seconds; t += Frame)
				Engine.Step (Frame);
			return true;
		case "press": return Touch (arg, true);
		case "release": return Touch (arg, false);
		case "enter":
			SpeedBooster booster = arg == "pad" ? pad : arg == "roller" ? roller : null;
			if (booster == null)
				return false;
			// With a third word, a new object named and tagged by that word is what enters.
			// Otherwise the scene's TruckCollider does.
			Collider other = words.Length > 2 ? new GameObject (words[2]) { tag = words[2] }.AddComponent<Collider> () : GameObject.Find ("TruckCollider").GetComponent<Collider> ();
			booster.gameObject.SendMessage ("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			return true;
		case "hit":
			// Find sees only active objects, so an unknown or hidden name gives null and the
			// command fails.
			Collider hit = GameObject.Find (arg)?.GetComponent<Collider> ();
			if (hit == null)
				return false;
			check.gameObject.SendMessage ("OnCollisionEnter", new Collision { collider = hit }, SendMessageOptions.DontRequireReceiver);
			return true;
		}
		return false;
	}

	// The on-screen pedals and steering; Fire1 is held while any of them is pressed.
	bool Touch (string button, bool down)
	{
		// Each button sends its own direction and axis: race +1 and reverse -1 on Vertical, brake
		// +1 on Jump, right +1 and left -1 on Horizontal.
		if (button == "race") touch.FncRace (down, 1, Sensitivity, "Vertical");
		else if (button == "reverse") touch.FncReverse (down, -1, Sensitivity, "Vertical");
		else if (button == "brake") touch.FncBrake (down, 1, Sensitivity, "Jump");
		else if (button == "right") touch.FncSteerRight (down, 1, Sensitivity, "Horizontal");
		else if (button == "left") touch.FncSteerLeft (down, -1, Sensitivity, "Horizontal");
		else return false;
		if (down) pressed.Add (button); else pressed.Remove (button);
		// Fire1 stays held until the last touch button is released.
		if (pressed.Count > 0) Input.held.Add ("Fire1"); else Input.held.Remove ("Fire1");
		return true;
	}

	public string Screen ()
	{
		GameObject[] shown = { play, unable, buy, loading };
		// Invariant formatting prints floats with a dot whatever the culture.
		return FormattableString.Invariant ($@"truck {menu.Vehicle.First (v => v.activeSelf).name}, price {price.text}, money {money.text}
bars: accel {accel.localScale.x}, top speed {topSpeed.localScale.x}, controls {controls.localScale.x}, nitro {nitro.localScale.x}
shown: {string.Join (" ", shown.Where (g => g.activeSelf).Select (g => g.name))}; Txt_AdColony ""{adColony.text}""
axes: Horizontal {touch.GetAxis ("Horizontal")}, Vertical {touch.GetAxis ("Vertical")}, Jump {touch.GetAxis ("Jump")}
SpdBster {SpeedBooster.SpdBster}, RoollerStnt {SpeedBooster.RoollerStnt}; level {Application.loadedLevelName}, SelectedVehicle {SelectionMenu.SelectedVehicle}");
	}

	/// <summary>
	/// Reads commands until end of input. Each valid one prints the new screen, and anything else
	/// prints the usage.
	/// </summary>
	static void Main ()
	{
		Example game = new Example ();
		Console.WriteLine (game.Screen ());
		string line;
		while ((line = Console.ReadLine ()) != null)
			Console.WriteLine (game.Do (line) ? game.Screen () : Usage);
	}
}
