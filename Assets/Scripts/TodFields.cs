using UnityEngine;

// The fields of Tod, as the inspector assigns them; setSunMoon is in Tod.cs.
public partial class Tod {
	public float slider;
	public float slider2;
	public float Hour;
	public float hour;
	public Light sun;
	public Color SunNight;
	public Color SunDay;
	public Color NightTint;
	public Color DuskTint;
	public Color MorningTint;
	public Color MiddayTint;
	public Color NightAmbientLight;
	public Color DuskAmbientLight;
	public Color MorningAmbientLight;
	public Color MiddayAmbientLight;
	public Color NightFogColor;
	public Color DuskFogColor;
	public Color MorningFogColor;
	public Color MiddayFogColor;
	public Material SkyBoxMaterial1;
	public Material SkyBoxMaterial2;
}
