/*
 * Shows the path segment between two chapter nodes, either statically or with an alpha-cutoff
 * reveal. DoAnim switches the sprite to animAtlas and starts at startCutoff_. Update then moves
 * the cutoff toward overCutoff_ over animTime_ seconds, writing each value to the _Cutoff shader
 * property.
 */
using UnityEngine;

[System.Serializable]
public class MapPathController : MonoBehaviour
{
    public UIAtlas animAtlas;

    public int cutoffAlpha_;

    public UIWidget cutoffWidget_;

    public int startCutoff_;
    public int overCutoff_;
    public float animTime_;

    private bool isAnimating;

    private float animCutoff_;

    public virtual void Start()
    {
        cutoffWidget_ = gameObject.GetComponent<UIWidget>();
    }

    public virtual void  Display ()
    {
        gameObject.SetActive(true);
        // Showing statically also cancels any reveal in progress.
        isAnimating = false;
    }

    public virtual void  Unactive ()
    {
        gameObject.SetActive(false);
    }

    public virtual void  DoAnim ()
    {
        gameObject.SetActive(true);
        UISprite sprite = (UISprite)(transform.GetComponent(typeof(UISprite)));
        NGUIUtility.SetAtlas(animAtlas, transform, sprite.spriteName, true);

        isAnimating = true;
        animCutoff_ = startCutoff_;
        SetAlphaCutOff(startCutoff_);
    }

    public virtual bool  IsAnim ()
    {
        return isAnimating;
    }

    public virtual void  SetAlphaCutOff ( int cutOffAlpha )
    {
        // Fetched again on each call so the widget is available even when DoAnim runs before Start
        // has.
        cutoffWidget_ = gameObject.GetComponent<UIWidget>();

        cutoffAlpha_ = cutOffAlpha;
        // Maps 0-255 to 0-1; for example, 128 gives about 0.502.
        float cutOffVal = 1.0f * cutoffAlpha_ / 255.0f;

        UIDrawCall drawCall = null;

        var drawCalls = cutoffWidget_.panel.drawCalls;

        for (int index = 0, size = drawCalls.size; index < size; ++index)
        {
            UIDrawCall dc = drawCalls.buffer[index];
            if (dc.material == cutoffWidget_.material)
            {
                drawCall = dc;
                break;
            }
        }

        // When a draw call matches the widget's material, the value goes to that draw call's
        // shared material; otherwise it goes to the widget's own material.
        if (drawCall == null)
        {
            cutoffWidget_.material.SetFloat("_Cutoff", cutOffVal);
        }
        else
        {
            var renderer = drawCall.gameObject.GetComponent<MeshRenderer>();
            Material m = renderer.sharedMaterial;
            m.SetFloat("_Cutoff", cutOffVal);
        }
    }

    public virtual void Update()
    {
        if(!isAnimating)
            return;

        // Steps by (end minus start) divided by animTime per second; fractions are kept in a float
        // between frames.
        animCutoff_ += (overCutoff_-startCutoff_)/animTime_ * Time.deltaTime;
        // The cast truncates toward zero, and the clamp stops the last step from overshooting.
        // This lets cutoffAlpha_ equal overCutoff_ exactly and end the animation.
        cutoffAlpha_ = (int)animCutoff_;

        int minCutoff = Mathf.Min(startCutoff_, overCutoff_);
        int maxCutoff = Mathf.Max(startCutoff_, overCutoff_);
        cutoffAlpha_ = Mathf.Clamp(cutoffAlpha_, minCutoff, maxCutoff);
        SetAlphaCutOff(cutoffAlpha_);

        if (cutoffAlpha_ == overCutoff_)
            isAnimating = false;
    }
}
