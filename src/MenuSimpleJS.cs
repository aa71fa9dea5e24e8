/*
 * Draws a Scale button; each click tweens the button's rectangle to 1.3 times its current size
 * over a quarter second.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuSimpleJS : MonoBehaviour{
	private LTRect bRect;

	public MenuSimpleJS(){
		bRect = new LTRect( 0, 0, 100, 50 );
	}

	public virtual void OnGUI(){
		if(GUI.Button( bRect.rect, "Scale" ))
			LeanTween.scale( bRect, new Vector2(bRect.rect.width,bRect.rect.height)*1.3f, 0.25f );
	}
}
