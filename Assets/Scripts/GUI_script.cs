using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Fills the on-screen weather texts from its public string fields and places the temperature and
/// weather panels in one of nine screen spots.
/// </summary>
public class GUI_script : MonoBehaviour {

	public String weather;
	public String humidity;
	public String wind;
	public String pressure;
	public String city;
	public String temp;
	public String tempMinMax;
	public String tempMax;
	public String coord;
	public long time;
	private String cityName;
	public Text tempText;
	public Text minMaxTempText;
	public Text descriptionText;
	public Text humidityText;
	public Text windText;
	public Text pressureText;
	public Text cityText;
	public GameObject tempPanel;
	public GameObject weatherPanel;
	public GameObject combinedPanel;
	public GameObject tempTextPanel;
	public GameObject minMaxTempTextPanel;
	private bool tempVisible;
	private bool weatherVisible;
	private float tempTextSize = 200;
	private float minMaxTempTextSize = 100;
	private float weatherTextFontSize = 60;
	private float weatherCondTextSize = 50;

	void Start () {

	}

	public void setWeatherInfo () {
		tempText.text = temp;
		minMaxTempText.text = tempMinMax;
		// An empty temp string hides its panel; a null one throws here, so callers pass
		// String.Empty rather than null.
		if (temp.Equals (String.Empty)) {
			tempTextPanel.SetActive(false);
		}
		else {
			tempTextPanel.SetActive(true);
		}
		if (tempMinMax.Equals (String.Empty)) {
			minMaxTempTextPanel.SetActive(false);
		}
		else {
			minMaxTempTextPanel.SetActive(true);
		}
		descriptionText.text = weather;
		humidityText.text = humidity;
		windText.text = wind;
		pressureText.text = pressure;
		cityText.text = city;
	}

	/// <summary>
	/// The visibility flags are kept because setPosition only merges the panels when both are
	/// shown.
	/// </summary>
	public void setWeatherInfoVisible (bool isVisible) {
		weatherVisible = isVisible;
		weatherPanel.SetActive (isVisible);	
	}
	
	public void setTempInfoVisible (bool isVisible) {
		tempVisible = isVisible;
		tempPanel.SetActive (isVisible);
	}

	/// <summary>
	/// Positions follow a phone keypad: 1-3 top row, 4-6 middle, 7-9 bottom, left to right.
	/// </summary>
	public void setPosition (int _weatherPos, int _tempPos) {
		// Same spot with both panels shown: both go under combinedPanel and only it is moved, so
		// they don't overlap.
		if (_weatherPos == _tempPos && tempVisible && weatherVisible) {
			tempPanel.transform.parent = combinedPanel.transform;
			weatherPanel.transform.parent = combinedPanel.transform;
			getGUIPos (combinedPanel.GetComponent <RectTransform>(), _tempPos);
		}
		else {
			// Otherwise both go back beside combinedPanel and each is placed on its own.
			tempPanel.transform.parent = combinedPanel.transform.parent;
			weatherPanel.transform.parent = combinedPanel.transform.parent;
			getGUIPos (tempPanel.GetComponent <RectTransform>(), _tempPos);
			getGUIPos (weatherPanel.GetComponent <RectTransform>(), _weatherPos);
		}
	}

	public void setFontColor (Color color) {
		tempText.color = color;
		minMaxTempText.color = color;
		descriptionText.color = color;
		humidityText.color = color;
		windText.color = color;
		pressureText.color = color;
		cityText.color = color;
	}

	/// <summary>
	/// Scales every text from its base size; for example, multy 1.5 gives the temperature 300 and
	/// the condition lines 75. The cast truncates toward zero.
	/// </summary>
	public void setFontSize (float multy) {
		tempText.fontSize = (int)(tempTextSize * multy);
		minMaxTempText.fontSize = (int)(minMaxTempTextSize * multy);
		descriptionText.fontSize = (int)(weatherTextFontSize * multy);
		humidityText.fontSize = (int)(weatherCondTextSize * multy);
		windText.fontSize = (int)(weatherCondTextSize * multy);
		pressureText.fontSize = (int)(weatherCondTextSize * multy);
		cityText.fontSize = (int)(weatherCondTextSize * multy);
	}
	
	void longPressStarted () {
		
	}
	
	void longPressEnded () {
		
	}
	
	/// <summary>
	/// Despite the name, this writes anchors, pivot and offset straight into rect. Any _pos outside
	/// 1-9 leaves the bottom-left defaults with offset (100, 150).
	/// </summary>
	void getGUIPos (RectTransform rect, int _pos) {
		float maxX = 0;
		float minX = 0;
		float pivotX = 0;
		float pivotY = 0;
		// Base inset from the anchored corner. Centre columns zero x, the middle row zeroes y, and
		// right or top spots negate it to point inward.
		float x = 100;
		float y = 150;
		switch (_pos) {
		case 7:
			maxX = 0;
			minX = 0;
			pivotX = 0;
			pivotY = 0;
		break;
		case 8:
			maxX = 0.5f;
			minX = 0;
			pivotX = 0.5f;
			pivotY = 0;
			x = 0;
		break;
		case 9:
			maxX = 1;
			minX = 0;
			pivotX = 1;
			pivotY = 0;
			x *= -1;
		break;
		case 4:
			maxX = 0;
			minX = 0.5f;
			pivotX = 0;
			pivotY = 0.5f;
			y = 0;
		break;
		case 5:
			maxX = 0.5f;
			minX = 0.5f;
			pivotX = 0.5f;
			pivotY = 0.5f;
			y = 0;
			x = 0;
		break;
		case 6:
			maxX = 1;
			minX = 0.5f;
			pivotX = 1;
			pivotY = 0.5f;
			y = 0;
			x *= -1;
		break;
		case 1:
			maxX = 0;
			minX = 1;
			pivotX = 0;
			pivotY = 1;
			y *= -1;
		break;
		case 2:
			maxX = 0.5f;
			minX = 1;
			pivotX = 0.5f;
			pivotY = 1;
			y *= -1;
			x = 0;
		break;
		case 3:
			maxX = 1;
			minX = 1;
			pivotX = 1;
			pivotY = 1;
			y *= -1;
			x *= -1;
		break;
		}
		// maxX and minX act as the anchor's x and y here. Both anchors get the same point, so the
		// rect keeps its own size.
		rect.anchorMax = new Vector2 (maxX, minX);
		rect.anchorMin = new Vector2 (maxX, minX);
		rect.pivot = new Vector2 (pivotX, pivotY);
		rect.anchoredPosition = new Vector2 (x, y);
	}

}
