/*
 * Keeps a start time in PlayerPrefs under "time_gameStart" and measures skin wait timers from it.
 * Times come from UnbiasedTime. The start time is written on pause and on quit and read again on
 * resume. A label refreshes once per second with the elapsed time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeKeeper_Skin : MonoBehaviour {

	DateTime time_gameStart;
	[SerializeField]Text timeLeft_Main;

	float timeleft = 1f;
	void Awake()
	{
		time_gameStart = ReadTimestamp ("time_gameStart" ,UnbiasedTime.Instance.Now());

	}
	void Update()
	{

		timeleft -= Time.deltaTime;
		if (timeleft > 0) {
			return;
		}
		timeleft = 1f;

		TimeSpan timeSpan = UnbiasedTime.Instance.Now() - time_gameStart;
		string text = string.Format("{0}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		if (timeLeft_Main) {
			timeLeft_Main.text = text;
		}

	}
	void OnApplicationPause(bool paused)
	{
		if (paused) {
			WriteTimestamp ("time_gameStart",time_gameStart);
		} else {
			time_gameStart = ReadTimestamp ("time_gameStart" , UnbiasedTime.Instance.Now() );
		}
	}
	void OnApplicationQuit()
	{
		WriteTimestamp ("time_gameStart", time_gameStart);
	}



	DateTime ReadTimestamp(string key, DateTime defaultValue) 
	{
		// The time is stored as DateTime.ToBinary text, and the default "0" marks a missing key,
		// which returns the fallback.
		long binary = Convert.ToInt64(PlayerPrefs.GetString(key,"0"));
		if(binary == 0) {
			return defaultValue;
		}
		return DateTime.FromBinary(binary);
	}


	void WriteTimestamp(string key, DateTime time)
	{
		PlayerPrefs.SetString(key, time.ToBinary().ToString());
	}

	public string RemainText(int hour)
	{
		string text = string.Empty;
		// For example, 30 h 5 min left gives "30:05:00", because TotalHours lets the hour count go
		// past 24. Zero or less returns empty.
		DateTime unlockTime = time_gameStart.AddHours (hour);
		TimeSpan timeSpan = unlockTime - UnbiasedTime.Instance.Now();
		if (timeSpan.TotalSeconds > 0) {
			text = string.Format("{0}:{1:D2}:{2:D2}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
		}

		return text;
	}
}
