/*
 * Drives a day-night cycle: a day fraction sets the sun's pitch, colour and intensity, then the
 * hour, mirrored around noon, picks a skybox and blends tint, ambient light and fog between night,
 * dusk, morning and midday presets.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Tod : MonoBehaviour {
	public virtual void  setSunMoon ( long time , long sunRise , long sunSet  ) {
		{
			slider = 0.3f;
			Hour = slider * 24;
			// Maps the fraction to pitch: 0.3 gives 0.3*360-90 = 18 degrees.
			var rot = slider * 360 - 90;
			var angles = sun.transform.localEulerAngles;
			angles.x = rot;
			sun.transform.localEulerAngles = angles;
			sun.color = Color.Lerp ( SunNight , SunDay , slider * 2 );
			// Folds the day around noon so slider2 stays within 0–0.5; at exactly 0.5 neither line
			// assigns and slider2 keeps its earlier value.
			if ( slider < 0.5f ) slider2 = slider;
			if ( slider > 0.5f ) slider2 = 1 - slider;
			// Peaks at 12 at noon; 0.3 gives 7.2, and intensity (0.3-0.2)*2 = 0.2.
			hour = slider2 * 24;
			sun.intensity = ( slider2 - 0.2f ) * 2;
			if ( hour <= 4 ) {
				RenderSettings.skybox = SkyBoxMaterial1;
				RenderSettings.skybox.SetFloat ( "_Blend" , 0 );
				SkyBoxMaterial1.SetColor ( "_Tint" , NightTint );
				RenderSettings.ambientLight = NightAmbientLight;
				RenderSettings.fogColor = NightFogColor;
			}
			if ( hour > 4 && hour <= 6 ) {
				RenderSettings.skybox = SkyBoxMaterial1;
				RenderSettings.skybox.SetFloat ( "_Blend" , 0 );
				RenderSettings.skybox.SetFloat ( "_Blend" , ( hour / 2 - 2 ) );
				SkyBoxMaterial1.SetColor ( "_Tint" , Color.Lerp ( NightTint , DuskTint , hour / 2 - 2 ) );
				RenderSettings.ambientLight = Color.Lerp ( NightAmbientLight , DuskAmbientLight , hour / 2 - 2 );
				RenderSettings.fogColor = Color.Lerp ( NightFogColor , DuskFogColor , hour / 2 - 2 );
			}
			// Each band rescales its two hours to 0–1: 7.2/2-3 = 0.6. Hours above 10 match no band
			// and leave settings unchanged.
			if ( hour > 6 && hour <= 8 ) {
				RenderSettings.skybox = SkyBoxMaterial2;
				RenderSettings.skybox.SetFloat ( "_Blend" , 0 );
				RenderSettings.skybox.SetFloat ( "_Blend" , ( hour / 2 - 3 ) );
				SkyBoxMaterial2.SetColor ( "_Tint" , Color.Lerp ( DuskTint , MorningTint , hour / 2 - 3 ) );
				RenderSettings.ambientLight = Color.Lerp ( DuskAmbientLight , MorningAmbientLight , hour / 2 - 3 );
				RenderSettings.fogColor = Color.Lerp ( DuskFogColor , MorningFogColor , hour / 2 - 3 );
			}
			if ( hour > 8 && hour <= 10 ) {
				RenderSettings.ambientLight = MiddayAmbientLight;
				RenderSettings.skybox = SkyBoxMaterial2;
				RenderSettings.skybox.SetFloat ( "_Blend" , 1 );
				SkyBoxMaterial2.SetColor ( "_Tint" , Color.Lerp ( MorningTint , MiddayTint , hour / 2 - 4 ) );
				RenderSettings.ambientLight = Color.Lerp ( MorningAmbientLight , MiddayAmbientLight , hour / 2 - 4 );
				RenderSettings.fogColor = Color.Lerp ( MorningFogColor , MiddayFogColor , hour / 2 - 4 );
			}
		}
	}
}
