/*
 * Shows the credits as a queue of on-screen messages. Awake fills the first six names entries, and
 * Start launches one DisplayMessage coroutine per entry, pairing each with the colour at the same
 * index.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class creditsScript : MonoBehaviour
{

		public Transform UI_msg;
		public string[] names;
		public Color[] colors;



		public virtual void Awake ()
		{

				// Overwrites entries set in the inspector, so names must hold at least six slots
				// and colors at least as many as names.
				names [0] = "Creator:\n\nAlex Sample\nwww.samplestudio.example";
				names [1] = "Designer:\n\nAlex Sample";
				names [2] = "Programmer:\n\nAlex Sample\n@samplestudio";
				names [3] = "Alien Artist:\n\nKenney.nl";
				names [4] = "UI Outline Script:\n\nJordan Demo";
				names [5] = "All Music:\n\nOpenGameArt.org";
		}

		public virtual void Start ()
		{
				for (int i = 0; i < names.Length; i++) {
						StartCoroutine (DisplayMessage (names [i], 5.0f, colors [i], 25, false));
				}
		}



		public virtual IEnumerator DisplayMessage (string msg, float duration, Color color, int fSize, bool isUrgent)
		{
				// Non-urgent messages check once per frame and wait until no object tagged
				// "Message" exists before spawning their copy of the message prefab.
				if (!isUrgent) {
						while (GameObject.FindWithTag ("Message") != null)
								yield return null;
				}
				Transform clone = Instantiate (UI_msg, UI_msg.position, UI_msg.rotation) as Transform;
				UI_textMsg cScript = clone.GetComponent (typeof(UI_textMsg)) as UI_textMsg;
				cScript.SetText (msg, duration, color, fSize);
		}

		public virtual void ButtonBack ()
		{
				Application.LoadLevel ("menuMain");
		}


}
