/*
 * Rotates its GameObject toward a fixed angle with a punch ease over one second, restarting on
 * each completion so it repeats endlessly.
 */
using System;
using UnityEngine;

[Serializable]
public class ExamplePunchJS : MonoBehaviour{
	public AnimationCurve punchCurve;

	public virtual void Awake(){
		LeanTween.init( 400 );
	}

	public virtual void Start(){
		punchTest();
	}

	public virtual void punchTest(){
		LeanTween.rotate( gameObject, new Vector3(-40,10,0), 1.0f ).setOnComplete(this.punchTest).setEase(LeanTweenType.punch);
	}
}
