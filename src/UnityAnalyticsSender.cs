/*
 * Sends a custom analytics event named eventName carrying one parameter, typeName, set to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public static class UnityAnalyticsSender
{
	public static void SendAnalytics(string typeName, string eventName)
	{
		Dictionary<string, object> analytics = new Dictionary<string, object>();
		analytics[typeName] = 1;
		Analytics.CustomEvent(eventName, analytics);
	}
}
