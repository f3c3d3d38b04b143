/*
 * Drives the scene's weather visuals from a Weather record. startAnimation first sets sky, cloud,
 * shadow and wind values on the TOD_Sky and TOD_Animation references from the cloud percentage,
 * wind bearing and wind speed. It then switches on the effect objects that match weatherId and
 * scales their particle emission rates by Preferences.particlesQuantity. startAnimation only ever
 * activates objects, so call stopAnimation before it or effects from the previous weather stay
 * visible alongside the new ones.
 */
using UnityEngine;

public class WeatherAnimation : MonoBehaviour {
	/// <summary>
	/// Effect roots toggled with SetActive. startAnimation reads a ParticleSystem from the children
	/// of lightRain, mediumRain, heavyRain, lightSnow, mediumSnow, heavySnow, hail and fog, so
	/// those must contain one. The medium and heavy rain objects also need a child named RainSheet,
	/// and the medium and heavy snow objects one named SnowSheets.
	/// </summary>
	public GameObject lightRain;
	public GameObject mediumRain;
	public GameObject heavyRain;
	public GameObject lightSnow;
	public GameObject mediumSnow;
	public GameObject heavySnow;
	public GameObject lightWind;
	public GameObject mediumWind;
	public GameObject heavyWind;
	public GameObject tornado;
	public GameObject tornadoClouds;
	public GameObject lightning;
	public GameObject fog;
	public GameObject hail;
	/// <summary>
	/// Droplet overlays are paired with the light, medium or heavy rain tier and are switched on
	/// only while Preferences.drops is true.
	/// </summary>
	public GameObject dropletsLight;
	public GameObject dropletsMedium;
	public GameObject dropletsHeavy;
	/// <summary>
	/// Both receive cloud, shadow and wind values on every startAnimation call, whatever the
	/// weather code is, including codes the switch ignores.
	/// </summary>
	public TOD_Sky todSky;
	public TOD_Animation todAnimation;
	public GameObject windZone; 

	/// <summary>
	/// Deactivates all seventeen effect objects. It leaves the sky and wind values untouched, so
	/// they keep their last settings until the next startAnimation.
	/// </summary>
	public void stopAnimation() {
		lightRain.SetActive (false); 
		mediumRain.SetActive (false);
		heavyRain.SetActive(false); 
		lightSnow.SetActive (false); 
		mediumSnow.SetActive (false); 
		heavySnow.SetActive (false); 
		lightWind.SetActive (false); 
		mediumWind.SetActive (false); 
		heavyWind.SetActive (false); 
		tornado.SetActive (false); 
		tornadoClouds.SetActive (false); 
		lightning.SetActive (false); 
		fog.SetActive (false); 
		hail.SetActive (false); 
		dropletsLight.SetActive (false); 
		dropletsMedium.SetActive (false); 
		dropletsHeavy.SetActive (false); 
	} 

	public void startAnimation(Weather _weather) {
		// The cloud value is treated as a 0 to 100 percentage, so 75 gives a coverage of 0.75.
		todSky.Clouds.Coverage = _weather.cloud / 100.0f;
		// Works out to 0.6 minus cloud/250, which is sharper with a clear sky and softer when
		// overcast: 0 gives 0.6, 50 gives 0.4 and 100 gives 0.2.
		todSky.Clouds.Sharpness = 0.4f - _weather.cloud / 250.0f + 0.2f;
		// Turns the reported bearing around by half a circle, and the modulo wraps the result back
		// below 360. For example, 270 becomes 90 and 90 becomes 270.
		todAnimation.WindDegrees = (_weather.deg + 180) % 360;
		float _windSpeed = 0; 
		// Only the exact string "imperial" triggers the 0.44 scaling, so 10 becomes 4.4. Any other
		// setting passes the speed through unchanged.
		if(Preferences.units.Equals("imperial")) { 
			_windSpeed = (float)(_weather.speed * 0.44f); 
		} else { 
			_windSpeed = (float)_weather.speed; 
		} 
		todAnimation.WindSpeed = _windSpeed; 
		// Day shadows fade as clouds thicken, and night shadows use one tenth of that value. For
		// example, cloud 40 gives a day strength of 0.6 and a night strength of 0.06.
		todSky.Day.ShadowStrength = 1.0f - _weather.cloud/100.0f;
		todSky.Night.ShadowStrength = (1.0f - _weather.cloud/100.0f)/10;
		// Works out to 3 minus cloud/50, so 0 gives 3, 50 gives 2 and 100 gives 1.
		todSky.Clouds.Brightness = 2.0f - _weather.cloud / 50.0f + 1.0f; 

		// Each precipitation case picks a light, medium or heavy tier. Every emission rate is base
		// + (int)(base * particlesQuantity), so a quantity of 0.5 on light rain gives 150 + 75 =
		// 225. Codes with no case here activate nothing, but the sky values above still apply.
		switch(_weather.weatherId) { 
			case 200: 
				lightning.SetActive (true); 
				lightRain.SetActive(true); 
				// Only the droplet overlay depends on the preference; the rain effect itself runs
				// either way.
				if(Preferences.drops) { 
					dropletsLight.SetActive (true); 
				} 
				// The cast truncates only the added part, so a quantity of 0.33 gives 150 + 49 =
				// 199.
				lightRain.GetComponentInChildren<ParticleSystem>().emissionRate = 150 + (int)(150*Preferences.particlesQuantity); 
				break; 
			case 201: 
				lightning.SetActive (true); 
				mediumRain.SetActive (true); 
				if(Preferences.drops) { 
					dropletsMedium.SetActive (true); 
				} 
				mediumRain.GetComponentInChildren<ParticleSystem>().emissionRate = 225 + (int)(225*Preferences.particlesQuantity); 
				// The sheet layer is looked up by child name under mediumRain. Its rate is 15 +
				// (int)(15 * quantity), so any quantity below 1/15 adds nothing.
				mediumRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 15 + (int)(15*Preferences.particlesQuantity); 
				break; 
			case 202: 
				lightning.SetActive (true); 
				heavyRain.SetActive (true); 
				if(Preferences.drops) { 
					dropletsHeavy.SetActive (true); 
				} 
				heavyRain.GetComponentInChildren<ParticleSystem>().emissionRate = 300 +(int)(300*Preferences.particlesQuantity); 
				heavyRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 30 + (int)(30*Preferences.particlesQuantity); 
				break; 
			// These codes show lightning alone, with no rain or droplets.
			case 210: 
			case 211:  
			case 212: 
			case 221: 
				lightning.SetActive (true); 
				break;
			// Codes 230 to 232 repeat the lightning and rain tiers used for 200 to 202.
			case 230: 
				lightning.SetActive (true); 
				lightRain.SetActive (true); 
				if(Preferences.drops) { 
					dropletsLight.SetActive (true); 
				} 
				lightRain.GetComponentInChildren<ParticleSystem>().emissionRate = 150 + (int)(150*Preferences.particlesQuantity); 
				break; 
			case 231: 
				lightning.SetActive (true); 
				mediumRain.SetActive (true); 
				if(Preferences.drops) { 
					dropletsMedium.SetActive (true); 
				} 
				mediumRain.GetComponentInChildren<ParticleSystem>().emissionRate = 225 + (int)(225*Preferences.particlesQuantity); 
				mediumRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 15 + (int)(15*Preferences.particlesQuantity); 
				break; 
			case 232: 
				lightning.SetActive (true); 
				heavyRain.SetActive (true); 
				if(Preferences.drops) { 
					dropletsHeavy.SetActive (true); 
				} 
				heavyRain.GetComponentInChildren<ParticleSystem>().emissionRate = 300 + (int)(300*Preferences.particlesQuantity); 
				heavyRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 30 + (int)(30*Preferences.particlesQuantity); 
				break; 
			// From here on, rain codes use the same three tiers as the lightning cases but without
			// lightning.
			case 300: 
				lightRain.SetActive(true); 
				if(Preferences.drops) { 
					dropletsLight.SetActive (true); 
				} 
				lightRain.GetComponentInChildren<ParticleSystem>().emissionRate = 150 + (int)(150*Preferences.particlesQuantity); 
			break; 
		case 301: 
			mediumRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsMedium.SetActive (true); 
			} 
			mediumRain.GetComponentInChildren<ParticleSystem>().emissionRate = 225 + (int)(225*Preferences.particlesQuantity); 
			mediumRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 15 + (int)(15*Preferences.particlesQuantity); 
			break; 
		// All six codes share the heavy tier: heavy rain at 300 + 300q, sheets at 30 + 30q, and
		// heavy droplets when enabled.
		case 302: 
		case 502: 
		case 503: 
		case 504:
		case 531: 
		case 522:
			heavyRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsHeavy.SetActive (true); 
			} 
			heavyRain.GetComponentInChildren<ParticleSystem>().emissionRate = 300 + (int)(300*Preferences.particlesQuantity); 
			heavyRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 30 + (int)(30*Preferences.particlesQuantity); 
			break; 
		case 310: 
			lightRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsLight.SetActive (true); 
			} 
			lightRain.GetComponentInChildren<ParticleSystem>().emissionRate = 150 + (int)(150*Preferences.particlesQuantity); 
			break; 
		case 311: 
			mediumRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsMedium.SetActive (true); 
			} 
			mediumRain.GetComponentInChildren<ParticleSystem>().emissionRate = 225 + (int)(225*Preferences.particlesQuantity); 
			mediumRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 15 + (int)(15*Preferences.particlesQuantity); 
			break; 
		case 312: 
			heavyRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsHeavy.SetActive (true); 
			} 
			heavyRain.GetComponentInChildren<ParticleSystem>().emissionRate = 300 + (int)(300*Preferences.particlesQuantity); 
			heavyRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 30 + (int)(30*Preferences.particlesQuantity); 
			break;
		case 313: 
			mediumRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsMedium.SetActive (true); 
			} 
			mediumRain.GetComponentInChildren<ParticleSystem>().emissionRate = 225 + (int)(225*Preferences.particlesQuantity); 
			mediumRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 15 + (int)(15*Preferences.particlesQuantity); 
			break; 
		case 314: 
			heavyRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsHeavy.SetActive (true); 
			} 
			heavyRain.GetComponentInChildren<ParticleSystem>().emissionRate = 300 + (int)(300*Preferences.particlesQuantity); 
			heavyRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 30 + (int)(30*Preferences.particlesQuantity); 
			break;
		case 321: 
			mediumRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsMedium.SetActive (true); 
			} 
			mediumRain.GetComponentInChildren<ParticleSystem>().emissionRate = 225 + (int)(225*Preferences.particlesQuantity); 
			mediumRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 15 + (int)(15*Preferences.particlesQuantity); 
			break; 
		case 500: 
			lightRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsLight.SetActive (true); 
			} 
			lightRain.GetComponentInChildren<ParticleSystem>().emissionRate = 150 + (int)(150*Preferences.particlesQuantity); 
			break; 
		case 501: 
			mediumRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsMedium.SetActive (true); 
			} 
			mediumRain.GetComponentInChildren<ParticleSystem>().emissionRate = 225 + (int)(225*Preferences.particlesQuantity); 
			mediumRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 15 + (int)(15*Preferences.particlesQuantity); 
			break;
		case 520: 
			lightRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsLight.SetActive (true); 
			} 
			lightRain.GetComponentInChildren<ParticleSystem>().emissionRate = 150 + (int)(150*Preferences.particlesQuantity); 
			break; 
		case 521: 
			mediumRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsMedium.SetActive (true); 
			} 
			mediumRain.GetComponentInChildren<ParticleSystem>().emissionRate = 225 + (int)(225*Preferences.particlesQuantity); 
			mediumRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 15 + (int)(15*Preferences.particlesQuantity); 
			break; 
		// Mixed rain and snow on the light tier. Light snow emits 25 + (int)(25 * quantity), and
		// only the rain side has a droplet overlay.
		case 611: 
		case 615: 
		case 511: 
			lightRain.SetActive(true); 
			lightSnow.SetActive (true); 
			if(Preferences.drops) { 
				dropletsLight.SetActive (true); 
			} 
			lightSnow.GetComponentInChildren<ParticleSystem>().emissionRate = 25 + (int)(25*Preferences.particlesQuantity); 
			lightRain.GetComponentInChildren<ParticleSystem>().emissionRate = 150 + (int)(150*Preferences.particlesQuantity); 
			break; 
		// Medium rain combined with medium snow. The SnowSheets rate of 3 + (int)(3 * quantity)
		// stays at 3 until quantity reaches 1/3, and 0.5 gives 4.
		case 612: 
		case 616: 
			mediumRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsMedium.SetActive (true); 
			} 
			mediumRain.GetComponentInChildren<ParticleSystem>().emissionRate = 225 + (int)(225*Preferences.particlesQuantity); 
			mediumRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 15 + (int)(15*Preferences.particlesQuantity); 
			mediumSnow.SetActive (true); 
			mediumSnow.GetComponentInChildren<ParticleSystem>().emissionRate = 75 + (int)(75*Preferences.particlesQuantity); 
			mediumSnow.transform.FindChild ("SnowSheets").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 3 + (int)(3*Preferences.particlesQuantity); 
			break; 
		// Code 906 layers hail, at the same 225 base as medium rain, over the medium rain tier.
		case 906: 
			hail.SetActive (true);
			hail.GetComponentInChildren<ParticleSystem>().emissionRate = 225 + (int)(225*Preferences.particlesQuantity); 
			mediumRain.SetActive(true); 
			if(Preferences.drops) { 
				dropletsMedium.SetActive (true); 
			} 
			mediumRain.GetComponentInChildren<ParticleSystem>().emissionRate = 225 + (int)(225*Preferences.particlesQuantity); 
			mediumRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 15 + (int)(15*Preferences.particlesQuantity); 
			break;
		// Snow-only codes never activate droplet overlays, whatever Preferences.drops is set to.
		case 600: 
			lightSnow.SetActive (true); 
			lightSnow.GetComponentInChildren<ParticleSystem>().emissionRate = 25 + (int)(25*Preferences.particlesQuantity); 
			break; 
		case 601: 
			mediumSnow.SetActive (true); 
			mediumSnow.GetComponentInChildren<ParticleSystem>().emissionRate = 75 + (int)(75*Preferences.particlesQuantity); 
			mediumSnow.transform.FindChild ("SnowSheets").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 3 + (int)(3*Preferences.particlesQuantity); 
			break; 
		// Heavy snow uses a base of 150 and a SnowSheets base of 5, so a quantity of 1 gives 300
		// and 10.
		case 602: 
			heavySnow.SetActive (true); 
			heavySnow.GetComponentInChildren<ParticleSystem>().emissionRate = 150 + (int)(150*Preferences.particlesQuantity); 
			heavySnow.transform.FindChild ("SnowSheets").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 5 + (int)(5*Preferences.particlesQuantity); 
			break; 
		case 620: 
			lightSnow.SetActive (true); 
			lightSnow.GetComponentInChildren<ParticleSystem>().emissionRate = 25 + (int)(25*Preferences.particlesQuantity); 
			break; 
		case 621: 
			mediumSnow.SetActive (true); 
			mediumSnow.GetComponentInChildren<ParticleSystem>().emissionRate = 75 + (int)(75*Preferences.particlesQuantity); 
			mediumSnow.transform.FindChild ("SnowSheets").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 3 + (int)(3*Preferences.particlesQuantity); 
			break; 
		case 622: 
			heavySnow.SetActive (true); 
			heavySnow.GetComponentInChildren<ParticleSystem>().emissionRate = 150 + (int)(150*Preferences.particlesQuantity); 
			heavySnow.transform.FindChild ("SnowSheets").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 5 + (int)(5*Preferences.particlesQuantity); 
			break; 
		// These codes only activate fog, emitting 25 + (int)(25 * quantity).
		case 701: 
		case 711: 
		case 721: 
		case 731: 
		case 741: 
			fog.SetActive (true); 
			fog.GetComponentInChildren<ParticleSystem>().emissionRate = 25 + (int)(25*Preferences.particlesQuantity); 
			break; 
		// Cloud-only cases activate no effect objects, so their look comes entirely from the
		// cloud-driven sky values set before the switch.
		case 804: 
			//heavy overcast clouds 
			break;
		// Code 904 is grouped with 800 and likewise adds nothing beyond the sky values.
		case 904: 
		case 800: 
			//clear sky
			break; 
		case 801: 
			//few clouds 
			break;
		case 802: 
			//scattered clouds 
			break; 
		case 803: 
			//broken clouds 
			break; 
		// The empty labels fall through to the shared block, so 900, 902, 960, 961 and 962 all
		// show the tornado and its clouds. No rain or wind is activated for them.
		case 900: 
			//tornado
		case 902:
		//hurricane
		case 960:
		//storm
		case 961:
		//violent storm
		case 962:
			//hurricane
			tornado.SetActive(true);
			tornadoClouds.SetActive(true);
			break;
		// These codes combine the heavy rain tier with the heavy wind object.
		case 901:
		case 957:
		case 958:
		case 959:
			heavyRain.SetActive (true); 
			if(Preferences.drops) { 
				dropletsHeavy.SetActive (true); 
			} 
			heavyRain.GetComponentInChildren<ParticleSystem>().emissionRate = 300 + (int)(300*Preferences.particlesQuantity); 
			heavyRain.transform.FindChild ("RainSheet").gameObject.GetComponentInChildren<ParticleSystem>().emissionRate = 30 + (int)(30*Preferences.particlesQuantity); 
			heavyWind.SetActive(true); 
			break; 
		// Code 905 activates heavy wind alone, without rain.
		case 905: 
			//heavy wind
			heavyWind.SetActive(true); 
			break; 
		// Any other id leaves the effect objects exactly as they were before the call.
		default: 
			break; 
		} 
	}
}
