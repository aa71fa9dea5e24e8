/*
 * A left click at any time loads the menuLoad scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class skipSplash : MonoBehaviour
{
    
    public virtual void Update ()
    {
        if (Input.GetMouseButtonDown(0)) Application.LoadLevel("menuLoad");
    }
}
