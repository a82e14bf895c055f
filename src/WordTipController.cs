/*
 * Shows a text tip beside a target transform and fades it in and out. Create instantiates the
 * prefab and calls Init, which sets the text and line width and hides the label and background.
 * NextFrame sizes the background around the measured label, shifts the target so the background
 * stays on screen, and starts the fade-in. A click fades both out and destroys the panel when the
 * background fade completes.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class WordTipController : UIComponent
{
    private const string GUI_PATH = "GUI/Global/WordTipPanel";

    /// <summary>
    /// 中文一个字占多少宽
    /// </summary>
    private const float CH_FONT_WIDTH = 22;
    /// <summary>
    /// 英文一个字占多少宽
    /// </summary>
    private const float EN_FONT_WIDTH = 14.5f;
    /// <summary>
    /// 默认一行文本包含最大字数
    /// </summary>
    private const int DEFAULT_LINE_COUNT = 400;
    /// <summary>
    /// 背景图与文字间距
    /// </summary>
    private const int BACKGROUND_GAP = 20;
    /// <summary>
    /// 背景图片最小宽度
    /// </summary>
    private const int BACKGROUND_MIN_WIDTH = 160;
    /// <summary>
    /// 背景图片最小高度
    /// </summary>
    private const int BACKGROUND_MIN_HEIGHT = 70;

    //相对于哪个对象(格子，按钮等)
    public Transform targetTrans;
    public UILabel descLabel;
    public UISprite backgroundSprite;

    private int lineCount_;
    private bool isClose_ = false;
    private Camera camera_;

    /// <summary>
    /// Without a count, DEFAULT_LINE_COUNT allows up to 400 characters on one line.
    /// </summary>
    public static WordTipController Create(string content)
	{
        return Create(content, DEFAULT_LINE_COUNT);
    }

    public static WordTipController Create(string content, int lineCount)
	{
        GameObject wordTipGameObject = GameObject.Instantiate(Resources.Load(GUI_PATH)) as GameObject;
        WordTipController wordTipController = wordTipGameObject.GetComponent(typeof(WordTipController)) as WordTipController;
        wordTipController.Init(content, lineCount);
        return wordTipController;
    }

    //初始化
    public virtual void Init (string content, int lineCount)
    {
        lineCount_ = lineCount;
        // Line width is the number of characters per line times the per-character width for the
        // language, truncated to an int. For example, 10 characters give 220 in Chinese and 145
        // otherwise, and the default 400 gives 8800 or 5800.
        int gap = 0;
        if (LanguageManager.GetInstance().IsChinese())
            gap = (int)(CH_FONT_WIDTH * lineCount_);
        else
            gap = (int)(EN_FONT_WIDTH * lineCount_);
        isClose_ = false;
        descLabel.text = content;
        descLabel.lineWidth = gap;
        // Both alphas start at 0 so nothing shows before layout is done. PlayAnimation later fades
        // them in.
        int alpha = 0;
        Color labelColor = descLabel.color;
        labelColor.a = alpha;
        descLabel.color = labelColor;

        alpha = 0;
        Color backgroundColor = backgroundSprite.color;
        backgroundColor.a = alpha;
        backgroundSprite.color = backgroundColor;

        camera_ = UIManager.GetInstance().GetUICamera().camera;
    }

    public override void Start()
	{
        UIManager.GetInstance().CreateTopLayer(this.transform);
        NextFrameCoroutine();
    }

    //计算UI大小，相对位置
    public override void NextFrame ()
	{
        Vector2 relativeWidgetSize = descLabel.relativeSize;

		// The background is the label's drawn size plus a 20 gap on each side, but never under 160
		// by 70. For example, a 220 by 22 label gives 260 by 70, since 22+40=62 is below the
		// minimum.
		float preferW = Mathf.Max(relativeWidgetSize.x * descLabel.cachedTransform.localScale.x + BACKGROUND_GAP * 2, BACKGROUND_MIN_WIDTH);
        Vector3 backgroundScale = backgroundSprite.transform.localScale;
        backgroundScale.x = preferW;
        backgroundSprite.transform.localScale = backgroundScale;
        float preferH = Mathf.Max(relativeWidgetSize.y * descLabel.cachedTransform.localScale.y + BACKGROUND_GAP * 2, BACKGROUND_MIN_HEIGHT);
        backgroundScale = backgroundSprite.transform.localScale;
        backgroundScale.y = preferH;
        backgroundSprite.transform.localScale = backgroundScale;

        // Moves the label left by half its drawn width, so a 220-wide label goes to -110.
        float labelX = -relativeWidgetSize.x * descLabel.cachedTransform.localScale.x / 2;
        Vector3 pos = descLabel.transform.localPosition;
        pos.x = labelX;
        descLabel.transform.localPosition = pos;

        // Screen size is divided by the UI scale so it can be compared with the target's local
        // position below.
        float width = camera_.pixelWidth / UIManager.GetInstance().GetScale();
        float height = camera_.pixelHeight / UIManager.GetInstance().GetScale();
        // This is how far a background centred on the target would reach past the screen's
        // half-width, and a positive value means it overflows. For example, with width 960, target
        // x 400 and background 260: 400+130-480=50.
        float challengePartOffsetX = Mathf.Abs(targetTrans.localPosition.x) + backgroundSprite.transform.localScale.x / 2 - width / 2;
        float challengePartOffsetY = Mathf.Abs(targetTrans.localPosition.y) + backgroundSprite.transform.localScale.y / 2 - height / 2;
        // An overflow pulls the target toward the centre by exactly that amount. An x of 400
        // becomes 350, and an x of -400 becomes -350.
        if (challengePartOffsetX > 0)
        {
            if (targetTrans.localPosition.x > 0)
            {
                float tX = targetTrans.localPosition.x - challengePartOffsetX;
                Vector3 tLocalPos = targetTrans.localPosition;
                tLocalPos.x = tX;
                targetTrans.localPosition = tLocalPos;
            }
            else
            {
                float tX = targetTrans.localPosition.x + challengePartOffsetX;
                Vector3 tLocalPos = targetTrans.localPosition;
                tLocalPos.x = tX;
                targetTrans.localPosition = tLocalPos;
            }
        }

        if (challengePartOffsetY > 0)
        {
            if (targetTrans.localPosition.y > 0)
            {
                float tY = targetTrans.localPosition.y - challengePartOffsetY;
                Vector3 tLocalPos = targetTrans.localPosition;
                tLocalPos.y = tY;
                targetTrans.localPosition = tLocalPos;
            }
            else
            {
                float tY = targetTrans.localPosition.y + challengePartOffsetY;
                Vector3 tLocalPos = targetTrans.localPosition;
                tLocalPos.y = tY;
                targetTrans.localPosition = tLocalPos;
            }
        }

        StartCoroutine(PlayAnimation());
    }

    //动画
    public virtual IEnumerator PlayAnimation()
    {
        // Yielding a plain number resumes on the next frame, so the fade starts one frame after
        // layout.
        yield return 2;

        //字体由透明变为不透明
        Color labelSpriteColor = descLabel.color;
        // The label keeps its colour and changes only alpha, while the background tweens to opaque
        // white, which replaces its tint.
        labelSpriteColor.a = 1;
        HOTween.To(descLabel, 0.3f, new TweenParms().Prop("color", labelSpriteColor)).Play();

        //背景透明度由0变为1
        HOTween.To(backgroundSprite, 0.3f, new TweenParms().Prop("color", Color.white)).Play();
    }

    public virtual void OnClick()
    {
        // The flag stops a second click from starting another fade and a second End.
        if (isClose_)
            return;
        isClose_ = true;
        //字体由不透明变为透明
        Color labelSpriteColor = descLabel.color;
        labelSpriteColor.a = 0;
        // End is attached to the completion of the background tween, so the panel is destroyed
        // once that 0.3-second fade ends.
        HOTween.To(descLabel, 0.3f, new TweenParms().Prop("color", labelSpriteColor));
        //背景透明度由1变为0
        HOTween.To(backgroundSprite, 0.3f, 
            new TweenParms().Prop("color", new Color(1, 1, 1, 0))
            .OnComplete(this.End));
    }

    public override void End ()
	{
        // The panel is unparented before Destroy so it leaves the parent's hierarchy in this frame
        // rather than at the end of it.
        this.transform.parent = null;
        Destroy(this.gameObject);
    }
}
