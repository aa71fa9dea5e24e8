using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class blackHoleScript : MonoBehaviour {
    
	//public spinner for bg
	public float spinSpeed;
	
	/// <summary>
	/// Default of 25 degrees per second around Z. A value set in the Inspector replaces it.
	/// </summary>
	public blackHoleScript () {
	    
		//default spin speed
		spinSpeed = 25.0f;
    }
	
	//update is called once per frame
    public virtual void Update () {
        
		//rotate the back ground
		this.transform.Rotate(Vector3.forward *(spinSpeed)*Time.deltaTime);
    }
}
