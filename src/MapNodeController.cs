/*
 * Creates one chapter node on the map and animates new ones. Create instantiates the node prefab
 * under a parent at the given x and y with z = -1. Init sets the name sprite and a flag sprite
 * that depends on whether the chapter is current or cleared. For a newly opened node, Init hides
 * all three sprites and plays a sequence that fades in the tray, fades in the raised flag, drops
 * it into place, squashes it twice and finally fades in the name.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

[System.Serializable]
public class MapNodeController : ListItemController
{
    [System.NonSerialized]
    private const string GUI_PATH = "GUI/Transcript/ChapterNode";

    [System.NonSerialized]
    private const string FIGHT_SPRITE_NAME = "chapter_play_enable";

    [System.NonSerialized]
    private const string CLEARED_SPRITE_NAME = "chapter_play_win";

    public UISprite flagSprite;
    public UISprite traySprite;
    public UISprite nameSprite;

    private Chapter item_;


    public static MapNodeController Create(Chapter chapter, Boo.Lang.ICallable callback, GameObject parent, Vector3 localPos, bool isNewNode)
    {
        GameObject o = (GameObject)Object.Instantiate(Resources.Load(GUI_PATH));
        NGUIUtility.SetParent(o, parent);

        float x = localPos.x;
        Vector3 v3 = o.transform.localPosition;
        v3.x = x;
        o.transform.localPosition = v3;

        float y = localPos.y;
        v3 = o.transform.localPosition;
        v3.y = y;
        o.transform.localPosition = v3;

        int z = -1;
        v3 = o.transform.localPosition;
        v3.z = z;
        o.transform.localPosition = v3;

        MapNodeController script = (MapNodeController)o.GetComponent(typeof(MapNodeController));
        script.Init(chapter, callback, isNewNode);

        return script;
    }

    public virtual void Init(Chapter chapter, Boo.Lang.ICallable callback, bool isNewNode)
    {
        item_ = chapter;
        // callback_ is inherited from ListItemController; the map passes its OnSelectNode wrapper
        // here.
        callback_ = callback;

        NGUIUtility.SetSprite(item_.GetNodeName(), nameSprite.transform, true);

        // Locked chapters keep the prefab's default flag sprite.
        if (item_.IsFight())
            NGUIUtility.SetSprite(FIGHT_SPRITE_NAME, flagSprite.transform, true);
        else if (item_.IsCleared())
            NGUIUtility.SetSprite(CLEARED_SPRITE_NAME, flagSprite.transform, true);

        if (isNewNode)
        {
            Vector3 flagOldPos, flagOldScale;

            // Alpha is zeroed on all three sprites so they start invisible; the color tweens later
            // end at Color.white, which also resets their tint.
            Color color = flagSprite.color;
            color.a = 0;
            flagSprite.color = color;

            color = traySprite.color;
            color.a = 0;
            traySprite.color = color;

            color = nameSprite.color;
            color.a = 0;
            nameSprite.color = color;

            // 开始位置
            flagOldPos = flagSprite.transform.localPosition;
            // Lifts the flag by 80% of its own y before the drop; a resting y of 40 starts at 72.
            flagSprite.transform.localPosition = new Vector3(flagOldPos.x, flagOldPos.y + flagOldPos.y*0.8f, flagOldPos.z);
            // The scale tween loops twice in yoyo, squashing to 90% height and back. The whole
            // sequence lasts 0.3 * 3 + 0.6 + 0.8 = 2.3 seconds.
            flagOldScale = flagSprite.transform.localScale;

            // 动作顺序
            Sequence mySequence = new Sequence();
            // 1. 底板渐现
            mySequence.Append(HOTween.To(traySprite, 0.3f, new TweenParms()
                .Prop("color", Color.white)
                ));
            // 2. 底的动物渐现
            mySequence.Append(HOTween.To(flagSprite, 0.3f, new TweenParms()
                .Prop("color", Color.white)
                ));
            // 3. 飞下来
            mySequence.Append(HOTween.To(flagSprite.transform, 0.3f, new TweenParms()
                .Prop("localPosition", flagOldPos)
                .Ease(EaseType.EaseInBack) 
                ));
            // 4. 动物变形(震动)
            mySequence.Append(HOTween.To(flagSprite.transform, 0.3f, new TweenParms()
                .Prop("localScale", new Vector3(flagOldScale.x, flagOldScale.y*0.9f, flagOldScale.z))
                .Loops(2, LoopType.Yoyo) 
                ));
            // 5. 字体渐现
            mySequence.Append(HOTween.To(nameSprite, 0.8f, new TweenParms()
                .Prop("color", Color.white)
                ));

            // 播放动作
            mySequence.Play();
        }
    }

    public virtual Chapter GetData()
    {
        return item_;
    }
}
