/*
 * Drives the save-selection menu. It reads the saves held by the saveScript on the object named
 * "Save", then loads, creates or deletes one. The button handlers only set the isNewGame,
 * isDeleting and isConfirming flags, and Update shows or hides the matching box from them every
 * frame. Loading or creating a save stores its name under the "Player" key, passes it to
 * saveScript.SetPlayer and then switches to the menuMain scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class menuLoadScript : MonoBehaviour {

	public GameObject input;
	public GameObject ngBox;
	public GameObject delBox;
	public GameObject confBox;
	public GameObject delText;
	public saveScript sScript;
	public GameObject saveObject;
	/// <summary>
	/// Names copied from sScript.saveTable by GetSaveList and used to reject duplicate names, so it
	/// must be refreshed after a delete.
	/// </summary>
	public System.Collections.Generic.List<string> saveList = new System.Collections.Generic.List<string>();
	public string selectedFile;

	public bool isNewGame;
	public bool isMute;
	public bool isDeleting;		//if true, clicking a save file button deletes the file, if false, clicking the file loads
	public bool isConfirming;

	void Start(){
		saveObject = GameObject.Find("Save");
		if (saveObject) {
			sScript = (saveScript)saveObject.transform.GetComponent(typeof(saveScript));
			sScript.SetGainNeu(false);
			GetSaveList();
		}
		selectedFile = string.Empty;
	}

	void Update(){
		if (isNewGame)
			ngBox.gameObject.SetActive(true);
		else
			ngBox.gameObject.SetActive(false);
		
		if (isDeleting)
			delBox.gameObject.SetActive(true);
		else
			delBox.gameObject.SetActive(false);

		if (isConfirming)
			confBox.gameObject.SetActive(true);
		else
			confBox.gameObject.SetActive(false);
	}

	public void ButtonQuit(){
		Application.Quit();
	}

	public void ButtonLoad( int file){
		if (sScript)
			if (!isDeleting) {
				// An index past the end of saveTable is an empty slot, so clicking it creates a
				// new save instead; in delete mode such a slot does nothing.
				if (sScript.saveTable.Count > file) {
					PlayerPrefs.SetString ("Player", sScript.saveTable [file].name);
					sScript.SetPlayer (sScript.saveTable [file].name);
					Application.LoadLevel ("menuMain");
				}
				else
					CreateNewFile ();
			}
			else if (sScript.saveTable.Count > file) {
				isConfirming = true;
				selectedFile = sScript.saveTable[file].name; 
				delText.GetComponent<Text>().text = "You are about to delete\n the chosen save file...\n\n" + selectedFile + "\n\nAre you sure?"; 
			}
	}

	public void ButtonNewGame(){
		string fileName = input.GetComponent<InputField> ().text;

		if (saveList.Contains (fileName) || fileName == string.Empty)
			print ("Name already exists.");
		else {
			sScript.NewSave(fileName);
			PlayerPrefs.SetString ("Player", fileName);
			sScript.SetPlayer (fileName);
			Application.LoadLevel ("menuMain");
		}
	}

	public void CreateNewFile(){
		// Each check below runs in turn despite the indentation, so the name only advances while
		// the current candidate is taken; with Colony 1 and Colony 2 saved, the result is Colony
		// 3.
		string fileName = "Colony 1";	//establish file name in local string
		if (saveList.Contains (fileName))
			fileName = "Colony 2";
				if (saveList.Contains (fileName))
					fileName = "Colony 3";
						if (saveList.Contains (fileName))
							fileName = "Colony 4";
								if (saveList.Contains (fileName))
									fileName = "Colony 5";
										if (saveList.Contains (fileName))
											fileName = "Colony 6";

		sScript.NewSave(fileName);
		PlayerPrefs.SetString ("Player", fileName);
		sScript.SetPlayer (fileName);
		Application.LoadLevel ("menuMain");	
	}


	public void ButtonCancel(){
		isNewGame = false;
		isDeleting = false;
		isConfirming = false;
		selectedFile = string.Empty;
	}

	public void ButtonDelete(){
		// The first press enters delete mode. A later press, with a file already chosen through
		// ButtonLoad, deletes that file; a later press without one just leaves delete mode.
		if (!isDeleting)
			isDeleting = true;
		else if (selectedFile != string.Empty) {
			if (sScript)
				sScript.DeleteFile (selectedFile);
			GetSaveList();
			isDeleting = false;
			isConfirming = false;
			selectedFile = string.Empty;
		} else {
			isDeleting = false;
			isConfirming = false;
		}
	}

	public void GetSaveList(){
		saveList.Clear();
		foreach (SaveFile save in sScript.saveTable)
			saveList.Add (save.name);
	}

}
