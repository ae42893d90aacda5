/*
 * Drives a vehicle selection screen: one entry of Vehicle is shown at a time, picked by the index
 * i, and the Next and Previous handlers move that index with wraparound. After each move they
 * refresh the price label, four stat bars and the Play, Buy and unable-to-purchase widgets.
 * Ownership and money live in PlayerPrefs, under a "Truck"+name key per vehicle (1 means owned)
 * and under "MyScore". BuyVehicleNow spends the money, LoadLevel records the chosen vehicle and
 * loads a scene, and the AdColony callbacks set in Awake add video rewards to MyScore.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[RequireComponent(typeof (AudioSource))]
public class SelectionMenu : MonoBehaviour
{
	/// <summary>
	/// Set by a video reward; while true, Update runs the money label's Animator, then clears the
	/// flag after 1.2 unscaled seconds.
	/// </summary>
	bool MoneyPopUp = false;
	float MoneyPopUpTimer;
	public GameObject LoadingScreen;

	Text Txt_AdColony;
	Text Txt_MoneyInBank;
	int Int_CurrentMoney;

	public AudioClip impact; 
	AudioSource audio;

	/// <summary>
	/// Vehicle, prices, Accel, Nitro, Controlling and TopSpeed are read as parallel arrays at the
	/// same index i, so each needs at least as many entries as Vehicle.
	/// </summary>
	public GameObject[] Vehicle;
	public int[] prices;

	/// <summary>
	/// Holds the same array reference as prices once Start runs, so other code can read prices
	/// without an instance.
	/// </summary>
	public static int[] pricesPublic;

	/// <summary>
	/// Stat values are divided by 10 to give a bar's x scale, so 10 fills the bar and 7 gives 0.7.
	/// </summary>
	public int[] Accel;
	public int[] Nitro;
	public int[] Controlling;
	public int[] TopSpeed;

	Text playersMoney;

	RectTransform CurAccel;
	RectTransform CurTSpeed;
	RectTransform CurControls;
	RectTransform CurNitro;

	/// <summary>
	/// Index of the shown vehicle, shared by every handler below; it starts at 0.
	/// </summary>
	int i = 0;
	public static string SelectedVehicle;
	Text PriceOfCar;
	GameObject BuyNowBtn;

	GameObject UnableToPurchse ;
	GameObject PlayButton;
	void Awake () {
		Txt_AdColony = GameObject.Find("Txt_AdColony").GetComponent<Text>();
		// Registering in Awake puts the callbacks in place before Start configures AdColony.
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
	}
	void Start () {

		pricesPublic = prices;

		AdColony.Configure ("1.0.1", "YOUR_ADCOLONY_APP_ID", new string[] { "YOUR_ADCOLONY_ZONE_ID" });

		if(GoogleAnalytics.instance)
			GoogleAnalytics.instance.LogScreen(Application.loadedLevelName);
		
		audio = GetComponent<AudioSource>();
		// Marks the first vehicle as owned on every start, so Play is usable for it.
		PlayerPrefs.SetInt ("Truck" + Vehicle[i].name, 1);
		PlayButton = GameObject.Find ("Play");
		UnableToPurchse = GameObject.Find ("UnabletoPurchase");
		// Each widget is found before being hidden, because GameObject.Find does not return
		// inactive objects.
		UnableToPurchse.SetActive (false);
		BuyNowBtn = GameObject.Find ("BuyNowBtn");
		BuyNowBtn.SetActive (false);
		PriceOfCar = GameObject.Find ("PriceOfCar").GetComponent<Text>();
		playersMoney = GameObject.Find ("PlayersMoneyPref").GetComponent<Text> ();
		// Start fixes the label for vehicle 0 instead of reading prices.
		PriceOfCar.text = "Free";
		playersMoney.text = PlayerPrefs.GetInt ("MyScore").ToString ();

		CurAccel = GameObject.Find ("CurAccel").GetComponent<RectTransform>();
		CurTSpeed = GameObject.Find ("CurTSpeed").GetComponent<RectTransform>();
		CurControls = GameObject.Find ("CurControls").GetComponent<RectTransform>();
		CurNitro = GameObject.Find ("CurNitro").GetComponent<RectTransform>();

		CurAccel.localScale = new Vector3( Accel[i]/10f, 1, 1);
		CurNitro.localScale = new Vector3( Nitro[i]/10f, 1, 1);
		CurControls.localScale = new Vector3( Controlling[i]/10f, 1, 1);
		CurTSpeed.localScale = new Vector3( TopSpeed[i]/10f, 1, 1);

	}

	void Update()
	{
		if (MoneyPopUp)
		{
			// Unscaled time keeps the pop-up timer running even if Time.timeScale is 0.
			MoneyPopUpTimer += Time.unscaledDeltaTime;	
			if (MoneyPopUpTimer >= 1.2f)
			{
				// Once 1.2 seconds pass, the Animator stops and the label's scale and colour are
				// set back to their resting values.
				playersMoney.gameObject.GetComponent<Animator> ().enabled = false;
				playersMoney.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
				playersMoney.color = Color.white;
	
				MoneyPopUp = false;
				MoneyPopUpTimer = 0.0f;
			} else {
				playersMoney.gameObject.GetComponent<Animator> ().enabled = true;

			}
		}
	}

	public void NextVehicle()
	{

		print (PlayerPrefs.GetInt ("Truck" + Vehicle [i].name));
		audio.PlayOneShot(impact, 0.7F);
		// Wraps from the last vehicle to the first; with 3 vehicles i goes 0, 1, 2, 0.
		if (i < Vehicle.Length - 1) 
		{
			Vehicle[i].SetActive (false);
			i++;
			Vehicle[i].SetActive (true);
		} else {
			Vehicle[i].SetActive (false);
			i = 0;
			Vehicle[i].SetActive (true);
		}
		// A price of exactly 1 is shown as "Free"; any other value is shown as its number.
		if (prices [i] == 1) {
			PriceOfCar.text = "Free";
		} else {
			PriceOfCar.text = prices [i].ToString();
		}

		CurAccel.localScale = new Vector3( Accel[i]/10f, 1, 1);
		CurNitro.localScale = new Vector3( Nitro[i]/10f, 1, 1);
		CurControls.localScale = new Vector3( Controlling[i]/10f, 1, 1);
		CurTSpeed.localScale = new Vector3( TopSpeed[i]/10f, 1, 1);

		// An unowned vehicle hides Play and shows the unable-to-purchase widget.
		if (PlayerPrefs.GetInt ("Truck" + Vehicle [i].name) != 1) {
			UnableToPurchse.SetActive (true);
			PlayButton.SetActive (false);


		} else {
			UnableToPurchse.SetActive (false);
			PlayButton.SetActive (true);
		}

		// Buy appears only when MyScore covers the price and the vehicle is unowned; with MyScore
		// 500 and price 400 it shows, with price 600 it hides.
		if (PlayerPrefs.GetInt ("MyScore") >= prices [i]) {
			if (PlayerPrefs.GetInt ("Truck" + Vehicle [i].name) != 1) {
				BuyNowBtn.SetActive (true);
			
			} else {
				BuyNowBtn.SetActive (false);
			}

		} 
		else 
		{
			BuyNowBtn.SetActive (false);
		}

	}

	public void PreviousVehicle()
	{
		audio.PlayOneShot(impact, 0.7F);
		// Wraps from the first vehicle to the last, mirroring NextVehicle.
		if (i > 0)
		{
			Vehicle[i].SetActive (false);
			i--;
			Vehicle[i].SetActive (true);
		} else
		{
			Vehicle[i].SetActive (false);
			i = Vehicle.Length - 1;
			Vehicle[i].SetActive (true);
		}
		if (prices [i] == 1) {
			PriceOfCar.text = "Free";
		} else {
			PriceOfCar.text = prices [i].ToString();
		}

		CurAccel.localScale = new Vector3( Accel[i]/10f, 1, 1);
		CurNitro.localScale = new Vector3( Nitro[i]/10f, 1, 1);
		CurControls.localScale = new Vector3( Controlling[i]/10f, 1, 1);
		CurTSpeed.localScale = new Vector3( TopSpeed[i]/10f, 1, 1);

		if (PlayerPrefs.GetInt ("Truck" + Vehicle [i].name) != 1) {
			UnableToPurchse.SetActive (true);
			PlayButton.SetActive (false);


		} else {
			UnableToPurchse.SetActive (false);
			PlayButton.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("MyScore") >= prices [i]) {
			if (PlayerPrefs.GetInt ("Truck" + Vehicle [i].name) != 1) {
				BuyNowBtn.SetActive (true);

			} else {
				BuyNowBtn.SetActive (false);
			}

		} 
		else 
		{
			BuyNowBtn.SetActive (false);
		}

	}



	public void BuyVehicleNow()
	{
		audio.PlayOneShot(impact, 0.7F);
		// The balance is not checked here; the Buy button is shown only when MyScore is at least
		// prices[i].
		PlayerPrefs.SetInt ("MyScore", PlayerPrefs.GetInt("MyScore") - prices[i] );
		playersMoney.text = PlayerPrefs.GetInt ("MyScore").ToString ();
		BuyNowBtn.SetActive (false);
		PlayerPrefs.SetInt ("Truck" + Vehicle[i].name, 1); 
		UnableToPurchse.SetActive (false);
		PlayButton.SetActive (true);
	}

	public void LoadLevel(string Name)
	{	
		audio.PlayOneShot(impact, 0.7F);
		// A static field keeps the chosen name readable after the scene changes.
		SelectedVehicle = Vehicle [i].name;

		// The loading screen is shown before LoadLevel, which switches scenes.
		LoadingScreen.SetActive(true);
		Application.LoadLevel (Name);
		
	}


	// AdColony CallBacks 	==========================================

	public void PlayV4VCAd(string zoneID, bool prePopup, bool postPopup)
	{
	
		// When no video is ready, AdColony is configured again and a message is shown instead.
		if(AdColony.IsV4VCAvailable(zoneID))
		{
			Txt_AdColony.text = string.Empty;
			// prePopup picks OfferV4VC over ShowV4VC; postPopup is passed on to either call.
			if(prePopup)
				AdColony.OfferV4VC(postPopup, zoneID);
			else
				AdColony.ShowV4VC(postPopup,zoneID);
		}else
		{
			AdColony.Configure("1.0.1", "YOUR_ADCOLONY_APP_ID", new string[] { "YOUR_ADCOLONY_ZONE_ID" });
			Txt_AdColony.text = "No Video Available";
		}
	}

	// Delegate from V4VC ad
	void OnV4VCResult(bool success, string name, int amount)
	{
		if(success)
		{
			Txt_AdColony.text = string.Empty;
			// The reward amount from AdColony is added to the saved balance, then MoneyPopUp starts
			// the coin animation.
			Int_CurrentMoney = PlayerPrefs.GetInt("MyScore");
			// With 300 saved and a reward of 50, MyScore becomes 350.
			Int_CurrentMoney += amount;
			PlayerPrefs.SetInt("MyScore", Int_CurrentMoney);
			playersMoney.text = PlayerPrefs.GetInt ("MyScore").ToString ();
			MoneyPopUp = true;
		}else
		{
			Txt_AdColony.text = "Video Failed...";
		}
	}

	void OnVideoFinished(bool ad_was_shown)
	{
		// Rechecks Buy because a reward may have raised MyScore; unlike the navigation handlers,
		// it leaves the button as it was when money is short.
		if (PlayerPrefs.GetInt ("MyScore") >= prices [i]) {
			if (PlayerPrefs.GetInt ("Truck" + Vehicle [i].name) != 1) {
				BuyNowBtn.SetActive (true);
			} else {
				BuyNowBtn.SetActive (false);
			}
		} 
		Txt_AdColony.text = string.Empty;
	}


	public void WatchVideoFun()
	{
		

		if (GoogleAnalytics.instance)
			GoogleAnalytics.instance.LogScreen ("Watch Video");
		Debug.Log ("button pressed,");
		// Passing false for both flags leads to ShowV4VC with no result pop-up.
		PlayV4VCAd ("YOUR_ADCOLONY_ZONE_ID",  false ,  false);
	}
}
