/*
 * Shows a text bubble at a given world point that is dismissed by a click. Create loads the
 * prefab, and Init sets the text, wraps it at a width derived from the language and lineCount,
 * hides the label and background, and caches the UI camera. After Start puts the panel on the top
 * layer, NextFrame sizes the background around the measured text, moves the panel to the point and
 * pushes it back inside the screen if it overflows, then starts the fade-in. OnClick fades both
 * widgets out, and End destroys the panel when the background fade completes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;


[Serializable]
public class LightTipController : UIComponent
{
    [NonSerialized]
    private const string     GUI_PATH        = "GUI/Global/LightTipPanel";
    /// <summary>
    /// Per-character widths that, multiplied by lineCount, give the label's wrap width.
    /// </summary>
    [NonSerialized]
    private const float      CH_FONT_WIDTH   = 22;
    [NonSerialized]
    private const float      EN_FONT_WIDTH   = 14.5f;
    [NonSerialized]
    private const int        BACKGROUND_GAP  = 20;
    [NonSerialized]
    private const int        BACKGROUND_MIN_WIDTH  = 160;
    [NonSerialized]
    private const int        BACKGROUND_MIN_HEIGHT = 70;

    public Transform         targetTrans;
    public UILabel           descLabel;
    public UISprite          backgroundSprite;

    private int              lineCount_;
    private Vector3          point_;
    /// <summary>
    /// Guards OnClick so a second click does not start another fade-out.
    /// </summary>
    private bool             isClose_;
    private Camera           camera_;

    public static LightTipController Create(string content, int lineCount, Vector3 point)
    {
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH));
        LightTipController controller = (LightTipController)obj.GetComponent(typeof(LightTipController));
        controller.Init(content, lineCount, point);
        return controller;
    }

    public virtual void Init(string content, int lineCount, Vector3 point)
    {
        lineCount_ = lineCount;
        point_ = point;
        
        int lineWidth = 0;
        // E.g. lineCount 10 gives a wrap width of 220 for Chinese and 145 otherwise; the int cast
        // drops any fraction.
        if(LanguageManager.GetInstance().IsChinese()) 
            lineWidth = (int)(CH_FONT_WIDTH * lineCount_);
        else 
            lineWidth = (int)(EN_FONT_WIDTH * lineCount_);

        isClose_ = false;
        descLabel.text = content; 
        descLabel.lineWidth = lineWidth;

        {
            // Label and background start transparent; PlayAnimation fades them in.
            int var = 0;
            Color color = descLabel.color;
            color.a = var;
            descLabel.color = color;
        }

        {
            int var = 0;
            Color color = backgroundSprite.color;
            color.a = var;
            backgroundSprite.color = color;
        }

        // Cached for the screen-bounds check in NextFrame.
        camera_ = UIManager.GetInstance().GetUICamera().camera;
    }

    public override void Start() 
    {
        UIManager.GetInstance().CreateTopLayer(((Component)this).transform);
        NextFrameCoroutine();
    }

    public override void NextFrame()
    {   
        Vector2 relativeSize = descLabel.relativeSize;
        // Background width is the scaled text width plus 40, at least 160: text 110 units wide
        // gives 150, which is raised to 160.
        float labelWidth = Mathf.Max(relativeSize.x * descLabel.cachedTransform.localScale.x + 40, BACKGROUND_MIN_WIDTH);

        backgroundSprite.transform.localScale = 
            new Vector3(labelWidth, backgroundSprite.transform.localScale.y, backgroundSprite.transform.localScale.z);

        // Height follows the same rule with a floor of 70: text 20 units high gives 60, which is
        // raised to 70.
        float labelHeight = Mathf.Max(relativeSize.y * descLabel.cachedTransform.localScale.y + 40, BACKGROUND_MIN_HEIGHT);

        backgroundSprite.transform.localScale = 
            new Vector3(backgroundSprite.transform.localScale.x, labelHeight, backgroundSprite.transform.localScale.z);

        
        // Shifts the label left by half its scaled width, e.g. to -75 for text 150 units wide.
        float x = -relativeSize.x * descLabel.cachedTransform.localScale.x / 2; 
        descLabel.transform.localPosition = new Vector3(x, 
                descLabel.transform.localPosition.y, 
                descLabel.transform.localPosition.z); 
        
        // The point is a world position; only its x and y are copied, and z is kept.
        float xx = point_.x;
        targetTrans.position = new Vector3(xx, targetTrans.position.y, targetTrans.position.z);
       
        float yy  = point_.y;
        targetTrans.position = new Vector3(targetTrans.position.x, yy, targetTrans.position.z);

        // Screen size in UI units: the pixel size divided by the UI scale.
        float camWidth = camera_.pixelWidth  / UIManager.GetInstance().GetScale();
        float camHeight= camera_.pixelHeight / UIManager.GetInstance().GetScale();

        // How far the background's half-extent reaches past the screen edge on each axis. E.g.
        // screen width 960, background 200 and x 450 give 450 + 100 - 480 = 70, so x moves to 380.
        float overWidth = Mathf.Abs(targetTrans.localPosition.x) + backgroundSprite.transform.localScale.x / 2 - camWidth / 2;
        float overHeight= Mathf.Abs(targetTrans.localPosition.y) + backgroundSprite.transform.localScale.y / 2 - camHeight / 2;

        // The correction moves the panel toward the centre, on whichever side it lies.
        if(overWidth > 0)
        {
            if(targetTrans.localPosition.x > 0)
            {
                targetTrans.localPosition = 
                    new Vector3(targetTrans.localPosition.x - overWidth, targetTrans.localPosition.y, targetTrans.localPosition.z);
            }
            else
            {
                targetTrans.localPosition = 
                    new Vector3(targetTrans.localPosition.x + overWidth, targetTrans.localPosition.y, targetTrans.localPosition.z);
            }
        }

        if(overHeight > 0)
        {
            if(targetTrans.localPosition.y > 0)
            {
                targetTrans.localPosition = 
                    new Vector3(targetTrans.localPosition.x, targetTrans.localPosition.y - overHeight, targetTrans.localPosition.z);
            }
            else
            {
                targetTrans.localPosition = 
                    new Vector3(targetTrans.localPosition.x, targetTrans.localPosition.y + overHeight, targetTrans.localPosition.z);
            }
        }
        
        StartCoroutine(PlayAnimation());
       
    }

    public virtual IEnumerator PlayAnimation()
    {
        // Waits one frame, then fades the label to full alpha and the background to opaque white
        // over 0.3 s.
        yield return 2;

        // Show tip
        Color labelSpriteColor = descLabel.color;
        labelSpriteColor.a = 1;
        HOTween.To(descLabel, 0.3f, new TweenParms().Prop("color", labelSpriteColor)).Play();
        HOTween.To(backgroundSprite, 0.3f, new TweenParms().Prop("color", Color.white)).Play();
    }

    /// <summary>
    /// Fades both widgets out over 0.3 s; End runs when the background fade completes.
    /// </summary>
    public virtual void OnClick()
    {
        if(isClose_)                     return;

        isClose_ = true;
        Color color = descLabel.color;
        color.a = 0;
        HOTween.To(descLabel, 0.3f, new TweenParms().Prop("color", color));
        HOTween.To(backgroundSprite, 0.3f, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).OnComplete(new TweenDelegate.TweenCallback(End)));
    }

    /// <summary>
    /// Detaches the panel from its parent, then destroys it.
    /// </summary>
    public override void End()
    {
        ((Component)this).transform.parent = null;
        UnityEngine.Object.Destroy(((Component)this).gameObject);
    }
}
