/*
 * Starts the texture just off the left edge, vertically centered, then eases it to the horizontal
 * center over one second; OnGUI draws it every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class SlideImageIn : MonoBehaviour{
	public Texture2D grumpy;
	private LTRect grumpyRect;

	public virtual void Start(){
		grumpyRect = new LTRect( -grumpy.width, 0.5f*Screen.height-grumpy.height/2.0f, grumpy.width, grumpy.height );
		LeanTween.move( grumpyRect, new Vector2(0.5f*Screen.width-grumpy.width/2.0f,grumpyRect.rect.y), 1.0f ).setEase(LeanTweenType.easeOutQuad);
	}

	public virtual void OnGUI(){
		GUI.DrawTexture(grumpyRect.rect, grumpy);
	}
}
