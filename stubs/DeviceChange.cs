// Working replacement for the outside orientation script: a component in the scene that raises
// OnOrientationChange when Input.deviceOrientation changes.
using UnityEngine;

public class DeviceChange : MonoBehaviour
{
	public static Action<DeviceOrientation> OnOrientationChange;
	DeviceOrientation orientation;

	void Start() => orientation = Input.deviceOrientation;

	void Update()
	{
		if (Input.deviceOrientation == orientation)
			return;
		orientation = Input.deviceOrientation;
		OnOrientationChange?.Invoke(orientation);
	}
}
