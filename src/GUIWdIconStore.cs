using UnityEngine;

public class GUIWdIconStore: MonoBehaviour {
	
	public UIWidget wdAndroid;
	public UIWidget wdIOS;

	void OnEnable () {
#if UNITY_ANDROID
		NGUITools.SetActive(wdAndroid.gameObject, true);
		NGUITools.SetActive(wdIOS.gameObject, false);
#elif UNITY_IOS
		NGUITools.SetActive(wdAndroid.gameObject, false);
		NGUITools.SetActive(wdIOS.gameObject, true);
#endif
	}

}
