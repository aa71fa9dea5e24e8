/*
 * Floats a GUIText label at a world point by turning target plus offset into viewport coordinates
 * every frame. Start caches the camera and resets alpha; Update then clamps, scrolls and fades, or
 * only scrolls and fades, or just follows, and the fading modes destroy the object once alpha
 * reaches zero.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUIText))]
public class ObjectLabel : MonoBehaviour {

	/**Documentation:
	* There are two important variables: target and offset
	*/

	public Vector3 target;
	public Vector3 offset = Vector3.up;
	public bool 				clampToScreen = false;
	public float 				clampBorderSize = 0.05f;
	public bool 				useMainCamera = true;
	public UnityEngine.Camera		 	cameraToUse;
	
	private UnityEngine.Camera 		cam;
	private Transform 			thisTransform;
	private Transform			camTransform;
	public bool isScrolling = false;
	public float scroll = 1.75f;
	public float alpha = 4f;
	public float duration = 1.25f;

	void Start() {
		thisTransform = transform;

		if(useMainCamera)
			cam = UnityEngine.Camera.main;
		else
			cam = cameraToUse;
		
		camTransform = cam.transform;
		this.GetComponent<GUIText>().material.color = new Color(1f,1f,1f,1f);
		// The fade always starts at 1, whatever alpha the inspector held.
		alpha = 1;
	}
	
	void Update()
	{
		if(target != null) {
			if (clampToScreen) {
				
				Vector3 relativePosition = camTransform.InverseTransformPoint(target);
				// Camera space keeps points behind the camera from mirroring onto the screen: a z
				// of -3 becomes 1, one unit in front.
				relativePosition.z = Mathf.Max(relativePosition.z, 1.0f);
				
				if(alpha > 0) {
					offset.y += scroll * Time.deltaTime;
					
					thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(relativePosition + offset));
					thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1.0f - clampBorderSize), Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1.0f - clampBorderSize), thisTransform.position.z);
					
					// Removing deltaTime/duration per frame takes alpha from 1 to 0 in duration
					// seconds (1.25 by default). The next frame then destroys the object.
					alpha -= Time.deltaTime/duration;
					Color newColor = this.GetComponent<GUIText>().color;
					newColor.a = alpha;
					this.GetComponent<GUIText>().color = newColor;
				} else {
					Destroy(this.transform.gameObject);
				}
			}
			else if(isScrolling) {
				if(alpha > 0) {
					offset.y += scroll * Time.deltaTime;
					
					// This is the same rise and fade, but offset is added in world space and the
					// position is not clamped.
					thisTransform.position = cam.WorldToViewportPoint(target + offset);
					
					alpha -= Time.deltaTime/duration;
					Color newColor = this.GetComponent<GUIText>().color;
					newColor.a = alpha;
					this.GetComponent<GUIText>().color = newColor;
				} else {
					Destroy(this.transform.gameObject);
				}
			}
			else {
				thisTransform.position = cam.WorldToViewportPoint(target + offset );
			}
		} else {
			Destroy(this.transform.gameObject);
		}
	}
	public void SetTarget (Vector3 t) { target = t; }
	public void SetOffset (Vector3 v) { offset = v; }
	public void SetScrolling (bool b) { isScrolling = b; }
}
