/*
 * Shows only the widget whose name part after '-' equals the index, such as "msg-2" for index 2,
 * and hides all the others.
 */
using UnityEngine;

public class MessageTutorialSystem : MonoBehaviour {
	public UIWidget[] msgArray;

	public void SetMesasge(int index) {
		foreach (var item in msgArray) {
			string[] mesage = item.name.Split('-');
			NGUITools.SetActive(item.gameObject, mesage[1] == index.ToString());
		}
	}
}
