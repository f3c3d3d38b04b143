/*
 * Plain data holder for latitude, longitude and two address strings, with no behaviour.
 */
using UnityEngine;


public class MyLocation
{
	public double lat;
	public double lon;
	public string address;
	public string fullAddress;

	public MyLocation()
	{
	}
}
