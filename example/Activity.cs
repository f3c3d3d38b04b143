using UnityEngine;

/// <summary>The Android activity's part: it keeps the bridge that StartScript hands it and answers the
/// scene's buttons. The wallpaper is never bought here: the purchase answers unpaid.</summary>
public class Activity : AndroidJavaObject
{
	public AndroidJavaProxy bridge;

	public override void Call(string methodName, params object[] args)
	{
		if (methodName == "start")
			bridge = (AndroidJavaProxy)args[0];
		else if (methodName == "buyWallpaper")
			Console.WriteLine("activity: buyWallpaper: not bought");
		else
			Console.WriteLine("activity: " + methodName);
	}
}
