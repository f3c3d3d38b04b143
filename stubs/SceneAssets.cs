// Plain stand-ins for the scene's asset packages (renderers these machines lack): the Time of Day sky, the
// image effects and the camera drops keep what is set and draw nothing.
public class TOD_Sky : UnityEngine.MonoBehaviour
{
	public TOD_Cycle Cycle = new();
	public TOD_World World = new();
	public TOD_Clouds Clouds = new();
	public TOD_Light Day = new(), Night = new();
}

public class TOD_Cycle { public float Hour; public int Day, Month, Year; }
public class TOD_World { public float Latitude, Longitude, UTC; }
public class TOD_Clouds { public float Coverage, Sharpness, Brightness; }
public class TOD_Light { public float ShadowStrength; }

public class TOD_Animation : UnityEngine.MonoBehaviour
{
	public float WindDegrees, WindSpeed;
}

public class TOD_Rays : UnityEngine.MonoBehaviour { }
public class TOD_Shadows : UnityEngine.MonoBehaviour { }
public class TOD_Scattering : UnityEngine.MonoBehaviour { }

/// <summary>The drops on the camera; the host sees how often they were played.</summary>
public class RainCameraController : UnityEngine.MonoBehaviour
{
	public int timesPlayed;
	public void Play() => timesPlayed++;
}

namespace UnityStandardAssets.ImageEffects
{
	public class Tonemapping : UnityEngine.MonoBehaviour { }
	public class ColorCorrectionCurves : UnityEngine.MonoBehaviour { }
	public class Antialiasing : UnityEngine.MonoBehaviour { }
	public class BloomOptimized : UnityEngine.MonoBehaviour { }
}
