/*
 * Drives an on-screen weather readout built from Text fields grouped under a temperature panel and
 * a weather panel. A caller fills the public string fields, then calls setWeatherInfo to copy them
 * into the Text components. Colour and size are applied separately through setFontColor and
 * setFontSize. Visibility is set per panel, and setPosition reads the stored visibility flags to
 * decide whether the two panels share one anchored parent or are placed independently at grid
 * slots 1 to 9 via setGUIPos.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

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
	/// <summary>
	/// Base font sizes at multiplier 1. setFontSize always scales from these, so repeated calls do
	/// not compound.
	/// </summary>
	private float tempTextSize = 200;
	private float minMaxTempTextSize = 100;
	private float weatherTextFontSize = 60;
	private float weatherCondTextSize = 50;

	void Start () {

	}

	public void setWeatherInfo () {
		tempText.text = temp;
		minMaxTempText.text = tempMinMax;
		// An empty temperature or min/max string hides its panel instead of showing a blank line.
		// A non-empty value switches the panel back on, so this call also undoes an earlier hide.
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
	/// Besides toggling the panel, this records the flag that setPosition reads, so visibility must
	/// be set before positioning.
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
	/// When both panels are visible and asked for the same slot, both move under combinedPanel and
	/// only that parent is positioned, so they sit together instead of overlapping. For example,
	/// (3, 3) with both visible anchors combinedPanel top-right. Otherwise both return to
	/// combinedPanel's own parent and each is placed at its own slot.
	/// </summary>
	public void setPosition (int _weatherPos, int _tempPos) {
		if (_weatherPos == _tempPos && tempVisible && weatherVisible) {
			tempPanel.transform.parent = combinedPanel.transform;
			weatherPanel.transform.parent = combinedPanel.transform;
			setGUIPos (combinedPanel.GetComponent <RectTransform>(), _tempPos);
		}
		else {
			tempPanel.transform.parent = combinedPanel.transform.parent;
			weatherPanel.transform.parent = combinedPanel.transform.parent;
			setGUIPos (tempPanel.GetComponent <RectTransform>(), _tempPos);
			setGUIPos (weatherPanel.GetComponent <RectTransform>(), _weatherPos);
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
	/// Scales every text from its base size; for example, multiplier 1.5 gives the temperature 300 and
	/// the condition lines 75. The cast truncates toward zero.
	/// </summary>
	public void setFontSize (float multiplier) {
		tempText.fontSize = (int)(tempTextSize * multiplier);
		minMaxTempText.fontSize = (int)(minMaxTempTextSize * multiplier);
		descriptionText.fontSize = (int)(weatherTextFontSize * multiplier);
		humidityText.fontSize = (int)(weatherCondTextSize * multiplier);
		windText.fontSize = (int)(weatherCondTextSize * multiplier);
		pressureText.fontSize = (int)(weatherCondTextSize * multiplier);
		cityText.fontSize = (int)(weatherCondTextSize * multiplier);
	}
	
	void longPressStarted () {
		
	}
	
	void longPressEnded () {
		
	}
	
	/// <summary>
	/// Writes anchors, pivot and offset straight into rect. Any _pos outside
	/// 1-9 leaves the bottom-left defaults with offset (100, 150).
	/// </summary>
	void setGUIPos (RectTransform rect, int _pos) {
		float anchorX = 0;
		float anchorY = 0;
		float pivotX = 0;
		float pivotY = 0;
		float x = 100;
		float y = 150;
		// Slots 1-3 anchor to the top edge, 4-6 to the vertical middle and 7-9 to the bottom, each
		// row running left, centre, right. The offset is negated on the right and top sides so it
		// points inward, and zeroed on a centred axis; slot 3 ends with (-100, -150).
		switch (_pos) {
		case 7:
			anchorX = 0;
			anchorY = 0;
			pivotX = 0;
			pivotY = 0;
		break;
		case 8:
			anchorX = 0.5f;
			anchorY = 0;
			pivotX = 0.5f;
			pivotY = 0;
			x = 0;
		break;
		case 9:
			anchorX = 1;
			anchorY = 0;
			pivotX = 1;
			pivotY = 0;
			x *= -1;
		break;
		case 4:
			anchorX = 0;
			anchorY = 0.5f;
			pivotX = 0;
			pivotY = 0.5f;
			y = 0;
		break;
		case 5:
			anchorX = 0.5f;
			anchorY = 0.5f;
			pivotX = 0.5f;
			pivotY = 0.5f;
			y = 0;
			x = 0;
		break;
		case 6:
			anchorX = 1;
			anchorY = 0.5f;
			pivotX = 1;
			pivotY = 0.5f;
			y = 0;
			x *= -1;
		break;
		case 1:
			anchorX = 0;
			anchorY = 1;
			pivotX = 0;
			pivotY = 1;
			y *= -1;
		break;
		case 2:
			anchorX = 0.5f;
			anchorY = 1;
			pivotX = 0.5f;
			pivotY = 1;
			y *= -1;
			x = 0;
		break;
		case 3:
			anchorX = 1;
			anchorY = 1;
			pivotX = 1;
			pivotY = 1;
			y *= -1;
			x *= -1;
		break;
		}
		// Both anchors get the same point, so the rect keeps its own size.
		rect.anchorMax = new Vector2 (anchorX, anchorY);
		rect.anchorMin = new Vector2 (anchorX, anchorY);
		rect.pivot = new Vector2 (pivotX, pivotY);
		rect.anchoredPosition = new Vector2 (x, y);
	}

}
