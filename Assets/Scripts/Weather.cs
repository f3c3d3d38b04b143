/*
 * Holds one forecast slot filled from Android data; zero time means not yet loaded.
 */
using UnityEngine;

public class Weather
{
	public int temp;
	public int humidity;
	public int pressure;
	public int weatherId;
	public int deg;
	public int tempMin;
	public int tempMax;
	public int cloud;
	public int index;
	public string description;
	public long time;
	public double speed;
}
