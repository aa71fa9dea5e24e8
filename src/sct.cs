/*
 * A floating text label that attaches itself to the canvas tagged Primary Canvas, drifts upward
 * and fades, and destroys itself once invisible. SetText and SetPos rely on Awake having found the
 * canvas and components.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class sct : MonoBehaviour
{
    public Text txt;
    public RectTransform rect;
    public GameObject theCanvas;
    
    public virtual void Awake ()
    {
        theCanvas = GameObject.FindWithTag("Primary Canvas");
        transform.SetParent(theCanvas.transform, false);
        txt = GetComponent(typeof(Text)) as Text;
        rect = GetComponent(typeof(RectTransform)) as RectTransform;
        rect.localScale = new Vector3(1, 1, 1);
    }
    
    public virtual void Start ()
    {
        var startColor = txt.color;
        // Alpha is forced to 1 here, so a colour set earlier through SetText keeps its hue but
        // starts fully opaque.
        startColor.a = 1;
        txt.color = startColor;
    }
    
    public virtual void Update ()
    {
        var newY = rect.anchoredPosition.y + 20 * Time.deltaTime;
        var anchored = rect.anchoredPosition;
        anchored.y = newY;
        rect.anchoredPosition = anchored;
        // Rising 20 units and losing 0.75 alpha per second, the label lasts about 1.33 s from full
        // opacity.
        var newAlpha = txt.color.a - 0.75f * Time.deltaTime;
        var fadedColor = txt.color;
        fadedColor.a = newAlpha;
        txt.color = fadedColor;
        if (!(txt.color.a > 0)) Destroy(gameObject);
    }
    
    public virtual void SetText ( string theText,   Color theColor,   int theSize )
    {
        txt.text = theText;
        txt.color = theColor;
        txt.fontSize = theSize;
    }
    
    public virtual void SetPos ( Vector2 pos,   bool isClamped )
    {
        var pos2 = new Vector2();
        var canvasRect = theCanvas.GetComponent(typeof(RectTransform)) as RectTransform;
        var viewPortPos = Camera.main.WorldToViewportPoint(pos);
        // Viewport 0..1 is recentred on the canvas middle: on an 800x600 canvas, viewport (0.75,
        // 0.5) gives (200, 0).
        pos2 = new Vector2(viewPortPos.x * canvasRect.sizeDelta.x - canvasRect.sizeDelta.x * 0.5f, viewPortPos.y * canvasRect.sizeDelta.y - canvasRect.sizeDelta.y * 0.5f);
        if (isClamped)
        {
            var pos3 = new Vector2();
            // Clamping keeps the label 50 units from the sides and top and 10 from the bottom.
            pos3.x = Mathf.Clamp(pos2.x, canvasRect.sizeDelta.x * -0.5f + 50, canvasRect.sizeDelta.x * 0.5f - 50);
            pos3.y = Mathf.Clamp(pos2.y, canvasRect.sizeDelta.y * -0.5f + 10, canvasRect.sizeDelta.y * 0.5f - 50);
            rect.anchoredPosition = pos3;
        }
        else rect.anchoredPosition = pos2;
    }
}
