using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GoogleMobileAds.Api;

public class StartScript : MonoBehaviour
{

	public GUI_script guiScript;
	float timePassed = 0;
	float maxTime = 5f;
	Weather[] weather;
	MyLocation myLoc;
	bool objFound = false;
	public bool found = false;
	string systemLanguage;
	int index = 6;
	int count = 0;
	float coef = 2;


	//CAMERA MOVEMENT
	float mover = 0f;
	bool moveRight = false;
	Vector3 position;

	//OBJECTS

	public GameObject skyDome;
	public GameObject sun;
	public GameObject empty;
	public GameObject left;
	public GameObject right;
	public GameObject cam;
	public WeatherAnimation weatherAnimation;

	public TOD_Rays todRays;
	public TOD_Shadows todShadows;
	public TOD_Scattering todScattering;
	public UnityStandardAssets.ImageEffects.Tonemapping tonemapping;
	public UnityStandardAssets.ImageEffects.ColorCorrectionCurves colorCorrectionCurves;
	public UnityStandardAssets.ImageEffects.Antialiasing antialiasing;
	public UnityStandardAssets.ImageEffects.BloomOptimized bloom;








	//MONETIZATION

	private InterstitialAd interstitial;
	private BannerView bannerView;

	AndroidJavaObject _ActivityObject = null;

	public Text lwpText;
	public Text settingsText;
	public Text leftSwipeArrow;
	public Text leftSwipeText;
	public Text rightSwipeArrow;
	public Text rightSwipeText;

	public GameObject messagePrefab;

	void Awake ()
	{
		
	}

	// Use this for initialization
	void Start ()
	{
		
		int launches = PlayerPrefs.GetInt ("launches", 0);
		if (launches == 2) {
			RequestInterstitial ();
			launches = 0;
		} else {
			launches++;
		}
		PlayerPrefs.SetInt ("launches", launches);
		PlayerPrefs.Save ();

		//OBJECTS

		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaClass mainActivity = new AndroidJavaClass ("ru.eldenex.tellanor.nlw3dapp.UnityPlayerActivity");
			_ActivityObject = mainActivity.GetStatic<AndroidJavaObject> ("instance");
		}

		myLoc = new MyLocation ();
		weather = new Weather[13];
		for (int i = 0; i < weather.Length; i++) {
			weather [i] = new Weather ();
		}
		
		guiScript.setPosition(1,1);
		position = empty.transform.position;

		LanguageManager.Instance.ChangeLanguage (LanguageManager.Instance.GetSystemLanguage ());
		systemLanguage = LanguageManager.Instance.GetSystemLanguage ();
		if (systemLanguage.Equals ("es"))
			systemLanguage = "sp";
		else if (systemLanguage.Equals ("uk"))
			systemLanguage = "ua";
		else if (systemLanguage.Equals ("sv"))
			systemLanguage = "se";
		else if (systemLanguage.Equals ("zh-CHT"))
			systemLanguage = "zh_tw";
		else if (systemLanguage.Equals ("zh-CHS"))
			systemLanguage = "zh_cn";

		//LANGUAGES
		lwpText.text = LanguageManager.Instance.GetTextValue("wallpaper");
		settingsText.text = LanguageManager.Instance.GetTextValue("settings");
		leftSwipeText.text = LanguageManager.Instance.GetTextValue("rightBottom");
		leftSwipeArrow.text = LanguageManager.Instance.GetTextValue("right");
		rightSwipeText.text = LanguageManager.Instance.GetTextValue("leftBottom");
		rightSwipeArrow.text = LanguageManager.Instance.GetTextValue("left");

		guiScript.tempMinMax = LanguageManager.Instance.GetTextValue ("loading");
		guiScript.setWeatherInfo();
			AndroidBridge andr = new AndroidBridge ();
			andr.registerListener (this);
		TKSwipeRecognizer swipeRecognizer = new TKSwipeRecognizer (TKSwipeDirection.Horizontal);
		swipeRecognizer.gestureRecognizedEvent += (r) => {
			string swipeDir = swipeRecognizer.completedSwipeDirection.ToString ();
			if (swipeDir.Equals ("Left")) {
				leftSwipe ();
			} else if (swipeDir.Equals ("Right")) {
				rightSwipe ();
			}
		};
		TouchKit.addGestureRecognizer (swipeRecognizer);

		if (Application.platform == RuntimePlatform.Android) {
			_ActivityObject.Call ("start", andr);
		}

		DeviceChange.OnOrientationChange += MyOrientationChangeCode;

		RequestBanner();


	}

	private void MyOrientationChangeCode(DeviceOrientation orientation){
		bannerView.Destroy();
		RequestBanner();
	}



	private void toGUI (Weather _weather)
	{
		timePassed = 0;
		if (_weather.time != 0) {
			index = _weather.index;
			weatherAnimation.stopAnimation ();
			weatherAnimation.startAnimation (_weather);
			string temperatureMeasure;
			string speedMeasure;
			float metersInSpeed;
			float pressureInMbar;
			int pressureDecimals;
			if (Preferences.units.Equals ("metric")) {
				pressureInMbar = 0.75f;
				metersInSpeed = 1;
				temperatureMeasure = "C";
				speedMeasure = LanguageManager.Instance.GetTextValue("mps");
				pressureDecimals = 0;
			} else if (Preferences.units.Equals ("imperial")) {
				pressureInMbar = 0.02955f;
				metersInSpeed = 1;
				temperatureMeasure = "F";
				speedMeasure = LanguageManager.Instance.GetTextValue("Mph");
				pressureDecimals = 1;
			} else {
				pressureInMbar = 1;
				metersInSpeed = 3.6f;
				temperatureMeasure = "C";
				speedMeasure = LanguageManager.Instance.GetTextValue("Kmh");
				pressureDecimals = 0;
			}
			System.DateTime date = new DateTime (1970, 1, 1, 0, 0, 0, 0).AddSeconds (_weather.time).ToLocalTime ();
			if (Preferences.showTemp) {
				if (_weather.index < 7) {
					guiScript.temp = _weather.temp + LanguageManager.Instance.GetTextValue("degSign") + temperatureMeasure;
					guiScript.tempMinMax = String.Empty;
				} else {
					guiScript.temp = String.Empty;
					guiScript.tempMinMax = _weather.tempMin + LanguageManager.Instance.GetTextValue("degSign") + temperatureMeasure + ".." + _weather.tempMax + LanguageManager.Instance.GetTextValue("degSign") + temperatureMeasure;
				}
			} else {
				guiScript.tempMinMax = String.Empty;
				guiScript.temp = String.Empty;
			}
			if (Preferences.showWeatherMisc) {
				guiScript.weather = _weather.description.ToLower ();
				guiScript.humidity = LanguageManager.Instance.GetTextValue("humidity") + ": " + _weather.humidity + "%";
				guiScript.pressure = LanguageManager.Instance.GetTextValue("pressure") + ": " + Math.Round (_weather.pressure * pressureInMbar, pressureDecimals);
				guiScript.wind = LanguageManager.Instance.GetTextValue("wind") + ": " + Math.Round (_weather.speed * metersInSpeed, 1) + " " + speedMeasure;
				if (_weather.index < 7) {
					guiScript.city = myLoc.address + " (" + date.ToString (Preferences.timeFormat) + ")";
				} else {
					guiScript.city = myLoc.address + " (" + date.ToString (Preferences.dateFormat) + ")";
				}
			} else {
				guiScript.weather = String.Empty;
				guiScript.humidity = String.Empty;
				guiScript.pressure = String.Empty;
				guiScript.wind = String.Empty;
				guiScript.city = String.Empty;
			}
			guiScript.setWeatherInfo ();
			TOD_Sky TODSky = skyDome.GetComponent<TOD_Sky> ();
			TODSky.Cycle.Hour = date.Hour + date.Minute / 60f;
			TODSky.Cycle.Day = date.Day;
			TODSky.Cycle.Month = date.Month;
			TODSky.Cycle.Year = date.Year;
			TODSky.World.Latitude = (float)myLoc.lat;
			TODSky.World.Longitude = (float)myLoc.lon;
			TODSky.World.UTC = (float)DateTimeOffset.Now.Offset.TotalHours;
		} else {
			guiScript.tempMinMax = LanguageManager.Instance.GetTextValue("loading");
			guiScript.weather = String.Empty;
			guiScript.humidity = String.Empty;
			guiScript.pressure = String.Empty;
			guiScript.wind = String.Empty;
			guiScript.city = String.Empty;
			guiScript.temp = String.Empty;
		}
	}

	

	
	private void setScene ()
	{
		if (Preferences.season.Equals ("auto")) {
			// Southern seasons are six months from the northern ones.
			DateTime date = myLoc.lat >= 0 ? DateTime.Now : DateTime.Now.AddMonths (6);
			switch (date.Month) {
			case 1:
			case 2:
			case 12:
				Season.setWinter ();
				break;
			case 3:
			case 4:
			case 5:
				Season.setSpring ();
				break;
			case 6:
			case 7:
			case 8:
				Season.setSummer ();
				break;
			case 9:
			case 10:
			case 11:
				Season.setAutumn ();
				break;
			}
		} else if (Preferences.season.Equals ("spring")) {
			Season.setSpring ();
		} else if (Preferences.season.Equals ("summer")) {
			Season.setSummer ();
		} else if (Preferences.season.Equals ("autumn")) {
			Season.setAutumn ();
		} else if (Preferences.season.Equals ("winter")) {
			Season.setWinter ();
		}
	}

	public void forwardScroll ()
	{
		if (index <= 6 & index > 0) {
			toGUI (weather [index - 1]);
		} else if (index == 0) {
			toGUI (weather [7]);
		} else if (index >= 7 & index < 12) {
			toGUI (weather [index + 1]);
		} else if (index == 12) {
			toGUI (weather [6]);
		}
	}

	public void getBack ()
	{
		toGUI (weather [6]);
	}

	private void leftSwipe ()
	{
		if (index < 12) {
			toGUI (weather [index + 1]);
		}

	}

	private void rightSwipe ()
	{
		if (index > 0) {
			toGUI (weather [index - 1]);
		}
	}

	private Color HexToColor (string hex)
	{
		byte a = byte.Parse (hex.Substring (0, 2), System.Globalization.NumberStyles.HexNumber);
		byte r = byte.Parse (hex.Substring (2, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse (hex.Substring (4, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse (hex.Substring (6, 2), System.Globalization.NumberStyles.HexNumber);
		return new Color32 (r, g, b, a);
	}

	public float getMoonPhase (long _time)
	{
		int lunarCyclePeriod = 60 * 60 * 24 * 29 + 60 * 60 * 12 + 60 * 44 + 3;
		long localTime = _time - 1 * 60 * 60 * 24;
		long constantMoon = 60 * 60 * 24 * 6 + 60 * 60 * 20 + 60 * 35;
		long remainMoon = (localTime - constantMoon) % lunarCyclePeriod;
		int sign;
		if (myLoc.lat <= 0)
			sign = -1;
		else
			sign = 1;
		return (remainMoon / (3600 * 24f) / 14.75f - 1) * sign;
	}

	// Update is called once per frame
	void Update ()
	{

		empty.transform.LookAt (sun.transform);
		skyDome.transform.eulerAngles = new Vector3 (0, (skyDome.transform.eulerAngles.y - empty.transform.localEulerAngles.y + cam.transform.eulerAngles.y), 0);
	

		if (Screen.height > Screen.width && Preferences.scroll) {
			if (Math.Round (cam.transform.position.z, 3) == Math.Round (left.transform.position.z, 3)) {
				moveRight = true;
				mover = 0f;
				position = right.transform.position;
				coef = 1;
			} else if (Math.Round (cam.transform.position.z, 3) == Math.Round (right.transform.position.z, 3)) {
				moveRight = false;
				mover = 0f;
			}
			mover = mover + (Time.deltaTime / 35) * coef * Preferences.speed;

			if (moveRight) {
				cam.transform.position = Vector3.Lerp (left.transform.position, right.transform.position, mover);
			} else {
				cam.transform.position = Vector3.Lerp (position, left.transform.position, mover);
			}
		} else {
			cam.transform.position = empty.transform.position;
		}
		if (timePassed > maxTime && index != 6) {
			toGUI (weather [6]);
		} else if (index != 6) {
			timePassed = timePassed + Time.deltaTime;
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}

		

	}

	public void OnApplicationQuit ()
	{
		
	}

	public IEnumerator locationUpdated (AndroidJavaObject myLocation)
	{
		myLoc.lat = myLocation.Get<double> ("lat");
		myLoc.lon = myLocation.Get<double> ("lon");
		myLoc.address = myLocation.Get<string> ("address");
		myLoc.fullAddress = myLocation.Get<string> ("fullAddress");
		yield return null;
	}

	

	public IEnumerator weatherUpdated (AndroidJavaObject myWeather, int index)
	{
		weather [index].temp = myWeather.Get<int> ("temp");
		weather [index].tempMin = myWeather.Get<int> ("tempMin");
		weather [index].tempMax = myWeather.Get<int> ("tempMax");
		weather [index].humidity = myWeather.Get<int> ("humidity");
		weather [index].pressure = myWeather.Get<int> ("pressure");
		weather [index].weatherId = myWeather.Get<int> ("id");
		weather [index].deg = myWeather.Get<int> ("deg");
		weather [index].cloud = myWeather.Get<int> ("cloud");
		weather [index].index = index;
		weather [index].description = myWeather.Get<string> ("description");
		weather [index].time = myWeather.Get<long> ("time");
		weather [index].speed = myWeather.Get<double> ("speed");
		if (index == 6) {
			toGUI (weather [index]);
		}
		yield return null;
	}

	public IEnumerator preferencesUpdated (AndroidJavaObject myPreferences, string key)
	{
		if (key.Equals ("dateFormat")) {
			Preferences.dateFormat = myPreferences.Get<string> ("dateFormat");
			toGUI (weather [index]);
		}
		if (key.Equals ("timeFormat")) {
			Preferences.timeFormat = myPreferences.Get<string> ("timeFormat");
			toGUI (weather [index]);
		}
		if (key.Equals ("showTemp")) {
			Preferences.showTemp = myPreferences.Get<bool> ("showTemp");
			updateUISettings ();
		}
		if (key.Equals ("showWeatherMisc")) {
			Preferences.showWeatherMisc = myPreferences.Get<bool> ("showWeatherMisc");
			updateUISettings ();
		}
		if (key.Equals ("fontSize")) {
			Preferences.fontSize = myPreferences.Get<float> ("fontSize");
			updateUISettings ();
		}
		if (key.Equals ("color")) {
			Preferences.fontColor = HexToColor (myPreferences.Get<string> ("unityColor"));
			updateUISettings ();
		}
		if (key.Equals ("units")) {
			Preferences.units = myPreferences.Get<string> ("units");
		}
		if (key.Equals ("speed")) {
			Preferences.speed = myPreferences.Get<float> ("speed");
		}
		if (key.Equals ("scroll")) {
			Preferences.scroll = myPreferences.Get<bool> ("scroll");
		}
		if (key.Equals ("particles_quantity")) {
			Preferences.particlesQuantity = myPreferences.Get<float> ("particlesQuantity");
		}
		if (key.Equals ("weatherPos")) {
			Preferences.weatherPos = myPreferences.Get<int> ("weatherPos");
			updateUISettings ();
		}
		if (key.Equals ("tempPos")) {
			Preferences.tempPos = myPreferences.Get<int> ("tempPos");
			updateUISettings ();
		}
		if (key.Equals ("drops")) {
			Preferences.drops = myPreferences.Get<bool> ("drops");
			if (weather [index].weatherId != 0) {
				weatherAnimation.stopAnimation ();
				weatherAnimation.startAnimation (weather [index]);
			}
		}
		if (key.Equals ("particles_quantity") && weather[index].weatherId!=0) {
			weatherAnimation.stopAnimation ();
			weatherAnimation.startAnimation (weather [index]);
		}
		if (key.Equals ("grass_quality")) {
			Preferences.grassQuality = myPreferences.Get<float> ("grassQuality");
			Terrain.activeTerrain.detailObjectDensity = 0.5f + Preferences.grassQuality * 0.5f;
		}
		if (key.Equals ("season")) {
			Preferences.season = myPreferences.Get<string> ("season");
			setScene ();
		}

		if (key.Equals ("postEffects")) {
			Preferences.postEffects = myPreferences.Get<bool> ("postEffects");
			enablePostEffects (Preferences.postEffects);
		}
		if (key.Equals ("quality")) {
			Preferences.quality = myPreferences.Get<int> ("quality");
			QualitySettings.SetQualityLevel (Preferences.quality, true);
		}
		if (key.Equals ("frameRate")) {
			Preferences.frameRate = myPreferences.Get<int> ("frameRate");
			Application.targetFrameRate = Preferences.frameRate;
		}



		yield return null;
	}




	public IEnumerator preferencesLoaded (AndroidJavaObject myPreferences)
	{
		Preferences.dateFormat = myPreferences.Get<string> ("dateFormat");
		Preferences.timeFormat = myPreferences.Get<string> ("timeFormat");
		Preferences.showTemp = myPreferences.Get<bool> ("showTemp");
		Preferences.showWeatherMisc = myPreferences.Get<bool> ("showWeatherMisc");
		Preferences.season = myPreferences.Get<string> ("season");
		Preferences.fontSize = myPreferences.Get<float> ("fontSize");
		Preferences.fontColor = HexToColor (myPreferences.Get<string> ("unityColor"));
		Preferences.units = myPreferences.Get<string> ("units");
		Preferences.speed = myPreferences.Get<float> ("speed");
		Preferences.scroll = myPreferences.Get<bool> ("scroll");
		Preferences.grassQuality = myPreferences.Get<float> ("grassQuality");
		Preferences.particlesQuantity = myPreferences.Get<float> ("particlesQuantity");
		Preferences.drops = myPreferences.Get<bool> ("drops");
		Preferences.weatherPos = myPreferences.Get<int> ("weatherPos");
		Preferences.tempPos = myPreferences.Get<int> ("tempPos");
		Preferences.quality = myPreferences.Get<int> ("quality");
		Preferences.postEffects = myPreferences.Get<bool> ("postEffects");
		Preferences.frameRate = myPreferences.Get<int> ("frameRate");

		enablePostEffects (Preferences.postEffects);
		QualitySettings.SetQualityLevel (Preferences.quality, true);
		Application.targetFrameRate = Preferences.frameRate;
		updateUISettings ();
		setScene ();
		yield return null;
	}

	private void enablePostEffects (bool isEnabled)
	{
		todRays.enabled = isEnabled;
		todShadows.enabled = isEnabled;
		todScattering.enabled = isEnabled;
		tonemapping.enabled = isEnabled;
		colorCorrectionCurves.enabled = isEnabled;
		antialiasing.enabled = isEnabled;
		bloom.enabled = isEnabled;
	}

	private void updateUISettings ()
	{
		guiScript.setWeatherInfoVisible (Preferences.showWeatherMisc);
		guiScript.setTempInfoVisible (Preferences.showTemp);
		guiScript.setFontColor (Preferences.fontColor);
		guiScript.setFontSize (Preferences.fontSize);
		guiScript.setPosition (Preferences.weatherPos, Preferences.tempPos);
	}
	public void showSettings(){
		_ActivityObject.Call ("showPrefs");
	}

	public void showLwp(){
		_ActivityObject.Call ("buyWallpaper");
	}


	public class AndroidBridge : AndroidJavaProxy
	{
		StartScript script;

		public AndroidBridge () : base ("ru.eldenex.tellanor.nlw3dapp.UnityPlayerActivity$AndroidBridge")
		{
			
		}

		public void registerListener (StartScript script)
		{
			this.script = script;
		}

		void locationUpdated (AndroidJavaObject myLocation)
		{
			UnityMainThreadDispatcher.Instance ().Enqueue (script.locationUpdated (myLocation));
		}

		void weatherUpdated (AndroidJavaObject myWeather, int index)
		{
			UnityMainThreadDispatcher.Instance ().Enqueue (script.weatherUpdated (myWeather, index));
		}

		void preferencesUpdated (AndroidJavaObject myPreferences, string key)
		{
			UnityMainThreadDispatcher.Instance ().Enqueue (script.preferencesUpdated (myPreferences, key));
		}

		void preferencesLoaded (AndroidJavaObject myPreferences)
		{
			UnityMainThreadDispatcher.Instance ().Enqueue (script.preferencesLoaded (myPreferences));
		}
	}





	//ADS
	private void RequestBanner(){
		#if UNITY_ANDROID
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
		#else
		string adUnitId = "unexpected_platform";
		#endif

		// Create a smart banner at the bottom of the screen.
		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder ().Build();
		// Load the banner with the request.
		bannerView.LoadAd (request);
	}

	private void RequestInterstitial()
	{
		#if UNITY_ANDROID
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";
		#else
		string adUnitId = "unexpected_platform";
		#endif
		interstitial = new InterstitialAd(adUnitId);
		interstitial.OnAdLoaded += HandleOnInterLoaded;
		AdRequest request = new AdRequest.Builder ().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}

	void HandleOnInterLoaded(object sender, EventArgs args){
		interstitial.Show ();
	}

}
