/*
 * Moves a horizontal ScrollRect to one of four fixed page positions. ChangePage sets a velocity
 * toward the target and shows a blocker. Update then snaps onto the target, locks horizontal
 * scrolling and hides the blocker once the motion crosses the target.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_PageScroll : MonoBehaviour
{
	[System.NonSerialized]
	public static int curpage;
	public ScrollRect scr;
	public int maxpage = 3;
	public float dest;
	public float speed = 1500;
	public float hnp;
	public GameObject blocker;

	public virtual void Awake ()	{
		blocker.SetActive(false);
		curpage = 0;
	}

	public virtual void Start () {
		ChangePage(0);
	}

	public virtual void Update () {
		hnp = scr.horizontalNormalizedPosition;
		if (scr.velocity.x < 0 && scr.horizontalNormalizedPosition >= dest
		 || scr.velocity.x > 0 && scr.horizontalNormalizedPosition <= dest) {
			scr.StopMovement();
			scr.velocity = Vector2.zero;
			scr.horizontalNormalizedPosition = dest;
			scr.horizontal = false;
			blocker.SetActive(false);
		}
	}

	public virtual void ChangePage (int pgnum) {
		scr.horizontal = true;
		blocker.SetActive(true);
		if (pgnum < curpage) scr.velocity = Vector2.right * speed;
		else scr.velocity = -Vector2.right * speed;
		// Page numbers outside 0 to 3 leave dest unchanged.
		if (pgnum == 0) dest = 0.07386f;
		else if (pgnum == 1) dest = 0.34659f;
		else if (pgnum == 2) dest = 0.6534f;
		else if (pgnum == 3) dest = 0.92613f;
		curpage = pgnum;
	}
}
