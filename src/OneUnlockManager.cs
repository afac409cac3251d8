/*
 * Shows an unlock alert for a clicked stage and, on confirmation, stores status 1 for that stage
 * and refreshes the title screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneUnlockManager : SingletonMonoBehaviour<OneUnlockManager>
{
	string unlockStageName;
	[SerializeField] GameObject Alert_OneUnLock;

	public void UnlockStageClicked(string stageName)
	{
		unlockStageName = stageName;
		Alert_OneUnLock.SetActive(true);
	}

	public void OneUnlock()
	{
		PlayerPrefs.SetInt("status" + unlockStageName, 1);
		PlayerPrefs.SetInt("camPosiData", 1);
		TitleSetting.Instance.ContentsSet();
	}

	public bool EspCheck()
	{
		// Returns false after closing an open alert, and true when none was open.
		if (Alert_OneUnLock.activeSelf)
		{
			Alert_OneUnLock.SetActive(false);
			return false;
		}
		else
		{
			return true;
		}
	}

	public void CloseAlert()
	{
		Alert_OneUnLock.SetActive(false);
	}

}
