/*
 * Loops a logo along a fixed local path every few seconds while spinning a container object each
 * frame. Start finds both objects by name, then cycleThroughExamples runs the current example and
 * schedules itself again with a delayed call. Each time the cycle returns to the first example it
 * flips between scaled and unscaled time, freezing or restoring Time.timeScale.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveLocalCurveJS : MonoBehaviour{
	public AnimationCurve customAnimationCurve;
	public Transform pt1;
	public Transform pt2;
	public Transform pt3;
	public Transform pt4;
	public Transform pt5;
	private Transform containingSphere;
	private int exampleIter;
	private Action[] exampleFunctions;
	private bool useEstimatedTime;
	private GameObject ltLogo;

	public MoveLocalCurveJS(){
		exampleFunctions = new Action[]{this.moveOnACurveExample};
		useEstimatedTime = true;
	}

	public virtual void Awake(){
		LeanTween.init( 400 );
	}

	public virtual void Start(){
		ltLogo = GameObject.Find("LeanTweenLogo");
		containingSphere = GameObject.Find( "ContaingCube" ).transform;
		cycleThroughExamples();
	}

	public virtual void OnGUI(){
		GUI.Label( new Rect(0.03f*Screen.width,0.03f*Screen.height,0.5f*Screen.width,0.3f*Screen.height), "useEstimatedTime:" + useEstimatedTime );
	}

	public virtual void Update(){
		// Uses Time.deltaTime, so at a timeScale of 0 the spin stops while the unscaled tweens
		// keep moving.
		float spinY = containingSphere.transform.eulerAngles.y + Time.deltaTime * 100;
		Vector3 eulerAngles = containingSphere.transform.eulerAngles;
		eulerAngles.y = spinY;
		containingSphere.transform.eulerAngles = eulerAngles;
	}

	public virtual void cycleThroughExamples(){
		// With a single example the index wraps 0+1<1 to 0, so the time mode toggles on every
		// cycle; starting true, the first call makes it false with timeScale 1.
		if(exampleIter == 0){
			useEstimatedTime = !useEstimatedTime;
			Time.timeScale = useEstimatedTime ? 0 : 1;
		}
		exampleFunctions[exampleIter]();
		exampleIter = (exampleIter + 1 < exampleFunctions.Length) ? exampleIter + 1 : 0;
		// 3.05 seconds gives the 3-second path tween time to end before the next one starts.
		LeanTween.delayedCall( 3.05f, this.cycleThroughExamples ).setUseEstimatedTime(useEstimatedTime);
	}

	public virtual void moveOnACurveExample(){
		Debug.Log( "moveOnACurveExample" );
		// The path starts and ends at the logo's current local position, so each run returns it to
		// where it began.
		Vector3[] path = new []{ltLogo.transform.localPosition,
			pt1.position,
			pt2.position,
			pt3.position,
			pt3.position,
			pt4.position,
			pt5.position,
			ltLogo.transform.localPosition};
		LeanTween.moveLocal( ltLogo, path, 3.0f).setEase(LeanTweenType.easeInQuad).setOrientToPath(true).setUseEstimatedTime(useEstimatedTime);
	}
}
