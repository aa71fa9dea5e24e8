using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript;
using UnityScript.Lang;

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
		if ((bool)saveObject)
		{
			sScript = (saveScript)saveObject.transform.GetComponent(typeof(saveScript));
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
		if ((bool)sScript)
		{
			List<Topic> topics = sScript.saveTable[activeIndex].research;
			int i = start;
			while (i < end)
			{
				if (topics[i].isLocked)
				{
					Transform transform = (Transform)UnityEngine.Object.Instantiate(lockedPrefab, cellPrefab.position, cellPrefab.rotation);
					transform.SetParent(base.gameObject.transform);
					Transform transform2 = (Transform)((RectTransform)transform.GetComponent(typeof(RectTransform))).transform;
					transform2.localScale = new Vector3(1f, 1f, 1f);
				}
				else
				{
					Transform transform3 = (Transform)UnityEngine.Object.Instantiate(cellPrefab, cellPrefab.position, cellPrefab.rotation);
					transform3.SetParent(base.gameObject.transform);
					cellScript cScript = (cellScript)transform3.GetComponent(typeof(cellScript));
					cScript.SetID(i);
					Transform transform4 = (Transform)((RectTransform)transform3.GetComponent(typeof(RectTransform))).transform;
					transform4.localScale = new Vector3(1f, 1f, 1f);
				}
				yield return null;
				i++;
			}
			int num3 = topics.Count * 130 / -2;
			Vector2 anchoredPosition = rect.anchoredPosition;
			anchoredPosition.y = num3;
			rect.anchoredPosition = anchoredPosition;
		}
		isWorking = false;
	}

	public virtual void KillCells()
	{
		GameObject[] array = null;
		array = GameObject.FindGameObjectsWithTag("research cell");
		if (array.Length > 0)
		{
			for (int i = 0; i < array.Length; i++)
			{
				UnityEngine.Object.Destroy(array[i]);
			}
		}
	}

	public virtual void ButtonBuild()
	{
		StartCoroutine(BuildCells());
	}

	public virtual void Main()
	{
	}
}
