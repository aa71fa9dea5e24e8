/*
 * Fills a UI panel with one cell per research topic of the active save, half a list at a time.
 * Awake finds the shared saveScript and reads the active save slot. Each BuildCells call clears
 * the old cells, then spawns the page's cells one per frame and flips page, so repeated button
 * presses alternate between topics 0 to 19 and 20 onward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class researchGrid : MonoBehaviour
{
	public Transform cellPrefab;

	public Transform lockedPrefab;

	public RectTransform rect;

	public int page;

	public bool isWorking;

	public saveScript sScript;

	public GameObject saveObject;

	public int activeIndex;

	public virtual void Awake()
	{
		saveObject = GameObject.Find("Save");
		if (saveObject)
		{
			sScript = (saveScript)saveObject.transform.GetComponent(typeof(saveScript));
			// Picks which entry of saveTable the cells read from.
			activeIndex = PlayerPrefs.GetInt("ActiveIndex");
		}
		rect = (RectTransform)GetComponent(typeof(RectTransform));
	}

	public virtual void Start()
	{
		StartCoroutine(BuildCells());
	}

	public virtual IEnumerator BuildCells()
	{
		// Keeps a second call from starting while a build is still spawning cells.
		if (isWorking)
		{
			yield break;
		}
		isWorking = true;
		KillCells();
		int start = 0;
		int end = 0;
		if (page == 0)
		{
			start = 0;
			end = 20;
			page = 1;
		}
		else if (page == 1)
		{
			start = 20;
			end = cons.totalTopics;
			page = 0;
		}
		if (sScript)
		{
			List<Topic> topics = sScript.saveTable[activeIndex].research;
			int i = start;
			while (i < end)
			{
				// Locked topics get the plain locked prefab with no ID; unlocked ones get a
				// cellScript bound to topic index i.
				if (topics[i].isLocked)
				{
					Transform lockedCell = (Transform)UnityEngine.Object.Instantiate(lockedPrefab, cellPrefab.position, cellPrefab.rotation);
					lockedCell.SetParent(base.gameObject.transform);
					lockedCell.GetComponent(typeof(RectTransform)).transform.localScale = new Vector3(1f, 1f, 1f);
				}
				else
				{
					Transform cell = (Transform)UnityEngine.Object.Instantiate(cellPrefab, cellPrefab.position, cellPrefab.rotation);
					cell.SetParent(base.gameObject.transform);
					cellScript cScript = (cellScript)cell.GetComponent(typeof(cellScript));
					cScript.SetID(i);
					cell.GetComponent(typeof(RectTransform)).transform.localScale = new Vector3(1f, 1f, 1f);
				}
				// Spawns one cell per frame so the build is spread over frames.
				yield return null;
				i++;
			}
			// Centers on the full topic count at 130 units per cell, whatever the page size.
			int centerY = topics.Count * 130 / -2;
			Vector2 anchoredPosition = rect.anchoredPosition;
			anchoredPosition.y = centerY;
			rect.anchoredPosition = anchoredPosition;
		}
		isWorking = false;
	}

	public virtual void KillCells()
	{
		// Finds cells by the "research cell" tag, so any prefab spawned here must carry that tag
		// to be cleared.
		GameObject[] cells = GameObject.FindGameObjectsWithTag("research cell");
		if (cells.Length > 0)
		{
			for (int i = 0; i < cells.Length; i++)
			{
				UnityEngine.Object.Destroy(cells[i]);
			}
		}
	}

	public virtual void ButtonBuild()
	{
		StartCoroutine(BuildCells());
	}
}
