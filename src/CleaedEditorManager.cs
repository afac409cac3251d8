using UnityEngine;

/// <summary>
/// Cleared_Editor シーン
/// </summary>
public class CleaedEditorManager : SingletonMonoBehaviour<CleaedEditorManager> {

	public void AndroidBack () {
		FadeManager.Instance.LoadLevel ("Editor");
	}
}
