/*
 * Shows a text box at a given anchored position, optionally with a rotated arrow, and pauses the
 * game with Time.timeScale 0 while the static isPopUpActive flag is true. HidePopUp restores
 * timeScale 1 and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_PopUpBox : MonoBehaviour
{
	public Text theText;
	public RectTransform arrow;

	[System.NonSerialized]
	public static bool isPopUpActive = false;

	private RectTransform btnRect;

	/// <summary>
	/// Caches the RectTransform that SetPos and both ShowPopUp overloads move, so those methods
	/// depend on Awake having run first.
	/// </summary>
	public virtual void Awake () {
		btnRect = GetComponent(typeof(RectTransform)) as RectTransform;
	}

	public virtual void SetPos(Vector3 thePos) {
		btnRect.anchoredPosition = thePos;
	}

	public virtual void SetText(string t) {
		theText.text = t;
	}

	public virtual void ShowPopUp(Vector3 thePos, Vector3 arPos, float rot, string t) {
		gameObject.SetActive(true);
		arrow.gameObject.SetActive(true);
		isPopUpActive = true;
		btnRect.anchoredPosition = thePos;
		arrow.anchoredPosition = arPos;
		arrow.eulerAngles = new Vector3(0,0,rot);
		theText.text = t;
		Time.timeScale = 0;
	}

	public virtual void ShowPopUp(Vector3 thePos, string t) {
		gameObject.SetActive(true);
		arrow.gameObject.SetActive(false);
		isPopUpActive = true;
		btnRect.anchoredPosition = thePos;
		theText.text = t;
		Time.timeScale = 0;
	}

	public virtual void HidePopUp() {
		Time.timeScale = 1;
		isPopUpActive = false;
		gameObject.SetActive(false);
	}
}
