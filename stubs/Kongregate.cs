// Stand-in for the Kongregate statistics service: it keeps the last value submitted under each
// name, for the host to read, and logs it. Nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public static class Kongregate
{
	public static readonly Dictionary<string, int> Statistics = new Dictionary<string, int>();

	public static void SubmitStatistic(string statisticName, int value)
	{
		Statistics[statisticName] = value;
		Debug.Log("Kongregate: " + statisticName + " = " + value);
	}
}
