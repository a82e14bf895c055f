/*
 * Runs the story chapter map. PostStart marks each chapter as cleared, current or locked against
 * the player's chapter id, shows nodes and paths for the first two kinds, and computes horizontal
 * drag bounds from the map sprite and the camera width. NextFrame tweens the map layer toward the
 * current chapter, and on completion it unlocks Update, which applies the drag velocity gathered
 * by OnDrag, decays it, and clamps the layer to the bounds. Taps are raycast in OnClick and
 * forwarded to the hit node unless a drag happened. A pending open-node flag makes the current
 * chapter appear through a delayed path-then-node animation.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

[System.Serializable]
public class MapController : UIRootComponent
{
    [System.NonSerialized]
    private const string GUI_PATH = "GUI/Transcript/MapController";
    [System.NonSerialized]
    private const int FIRST_CHAPTER_ID = 100;

    public GameObject mapLayer;

    public GameObject nodeHolder;
    public GameObject mapSprite;
    public Transform[] mapNodePos;
    public MapPathController[] mapPaths;

    [System.Serializable]
    public class EliteNodePair
    {
        public int id;

        public GameObject preNode;
    }

    // The prefab's elite entry: the first chapter's elite node.
    public EliteNodePair[] preEliteNodeObjects = { new EliteNodePair { id = FIRST_CHAPTER_ID } };

    public float startPosX;
    public float startAnimTime = 0.6f;

    public TreasureAnim treasureAnim;

    private float moveSpeedX_;

    /// <summary>
    /// Converts drag pixels to velocity: a 20-pixel drag delta adds 0.3 to moveSpeedX_.
    /// </summary>
    private float movingSmooth_ = 0.015f;

    private Chapter lastNode_;

    private float minX_;

    private float maxX_;

    private Camera camera_;

    private bool isDraging_;

    /// <summary>
    /// Stays false until the intro tween finishes and becomes false again in OnClose; while false,
    /// Update does not move the map.
    /// </summary>
    private bool isLock_;
    private float animOverPosX_;

    public static MapController Create()
    {
        GameObject mapObj = (GameObject)Object.Instantiate(Resources.Load(GUI_PATH));
        MapController script = (MapController)mapObj.GetComponent(typeof(MapController));
        script.Init();

        return script;
    }

    public virtual void Init()
    {
        isLock_ = false;
    }

    public override void  PostStart ()
    {
        AudioManager.GetInstance().PlayStoryMusic();

        camera_ = UIManager.GetInstance().GetUICamera().camera;

        float mapHeight = mapSprite.transform.localScale.x;

        // Example: a sprite x scale of 2000, a 960-pixel camera and a UI scale of 1 give
        // disappearLength = |2000 - 960| / 2 = 520, so minX_ = -1480 and maxX_ = -520.
        float disappearLength = Mathf.Abs(mapHeight - camera_.pixelWidth / UIManager.GetInstance().GetScale()) / 2;

        minX_ = -Mathf.Abs(mapHeight - disappearLength);
        maxX_ = -disappearLength;

        int currentChapterId = PlayerInfo.GetInstance().GetChapterId();

        System.Collections.Generic.List<Chapter> showNodes = new System.Collections.Generic.List<Chapter>();

        foreach (System.Collections.Generic.KeyValuePair<int, Chapter> pair in TranscriptManager.GetInstance().GetChapters())
        {
            Chapter chapter = pair.Value;

            // Chapters before the player's current id count as cleared and the matching one as the
            // one to fight. Both are shown, while later chapters are set locked and get no node.
            if(pair.Key < currentChapterId) 
            {
                chapter.SetClearedType();
                showNodes.Add(chapter);
                continue;
            }

            if(pair.Key == currentChapterId)
            {
                chapter.SetFightType();
                showNodes.Add(chapter);
                lastNode_ = chapter;
                continue;
            }

            chapter.SetLockType();
        }

        foreach(MapPathController path in mapPaths)
        {
            path.Unactive();
        }

        // While the guide is running, the current chapter is always revealed with the opening
        // animation.
        if(GuideManager.GetInstance().IsWorking())
            SessionManager.GetInstance().SetOpenNode(true);

        foreach(Chapter chapter in showNodes)
        {
            // When a node is to be opened, the current chapter is skipped here so that OpenNewNode
            // can create it animated instead of statically.
            if (SessionManager.GetInstance().IsOpenNode() && lastNode_ == chapter)
                continue;

            CreateNode(chapter, false);
            CreatePath(chapter, false);
        }
        
        if(lastNode_ == null)
            lastNode_ = TranscriptManager.GetInstance().GetLastChapter();

        if (lastNode_ != null)
            animOverPosX_ = -mapNodePos[lastNode_.GetIndex()].transform.position.x;

        mapLayer.transform.localPosition = new Vector3(startPosX, mapLayer.transform.localPosition.y, mapLayer.transform.localPosition.z);

        if (SessionManager.GetInstance().IsOpenNode())
        {
            SessionManager.GetInstance().SetOpenNode(false);
            OpenNewNode();
        }
    }

    public override void  NextFrame ()
    {
        Vector3 v3 = mapLayer.transform.position;
        v3.x = animOverPosX_;
        // Moves the layer's world x to the negated world x of the target chapter's node position
        // recorded in PostStart; FinishAnim runs on completion.
        HOTween.To(mapLayer.transform, startAnimTime, new TweenParms().Prop("position", v3).OnComplete(FinishAnim)).Play();
    }

    public virtual void  FinishAnim ()
    {
        isLock_ = true;
    }

    public virtual void  Update ()
    {
        if (!isLock_)
            return;

        Vector3 v3 = mapLayer.transform.position;
        v3.x += moveSpeedX_ * Time.deltaTime;
        mapLayer.transform.position = v3;

        // Decays velocity by a factor of 1 - 6 * deltaTime each frame; at 60 frames per second
        // that is 0.9 per frame.
        moveSpeedX_ *= (1-Time.deltaTime*6);

        UpdateBound();
    }

    private void OpenNewNode()
    {
        StartCoroutine(OpenNewNodeStep());
    }

    private System.Collections.IEnumerator OpenNewNodeStep()
    {
        // The path starts animating after 0.5 seconds. The extra 1-second wait only happens for
        // nodes after index 0, which have a path, so the node appears a second after its path
        // starts.
        yield return new WaitForSeconds(0.5f);
        CreatePath(lastNode_, true);

        if (lastNode_.GetIndex() > 0)
            yield return new WaitForSeconds(1f);

        OpenNewNodeCallback();
    }

    private void OpenNewNodeCallback()
    {
        CreateNode(lastNode_, true);
    }

    public virtual void  OnClick ()
    {
        Ray ray = camera_.ScreenPointToRay(UICamera.lastTouchPosition);

        // Only the gui layer is tested. The first hit in the returned array that is not the map
        // itself gets the click, and the drag flag is reset afterwards whether or not anything was
        // hit.
        foreach (RaycastHit hit in Physics.RaycastAll(ray, Mathf.Infinity, 1 << LayerMask.NameToLayer("gui")))
        {
            if (hit.collider.gameObject != gameObject)
            {
                SendSelectNode(hit.collider.gameObject);
                break;
            }
        }


        isDraging_ = false;
    }

    private void SendSelectNode(GameObject target)
    {
        // A tap that ends a drag is not forwarded, so scrolling does not select a node.
        if(isDraging_)
            return;

        target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnDrag( Vector2 delta )
    {
        moveSpeedX_ += delta.x * movingSmooth_;

        isDraging_ = true;
    }

    private void UpdateBound()
    {
        // Reaching either bound zeroes the velocity as well as snapping the position, so the map
        // does not keep pushing against the edge.
        if(mapLayer.transform.localPosition.x > maxX_)
        {
            moveSpeedX_ = 0;
            Vector3 v3 = mapLayer.transform.localPosition;
            v3.x = maxX_;
            mapLayer.transform.localPosition = v3;
        }

        if(mapLayer.transform.localPosition.x < minX_)
        {
            moveSpeedX_ = 0;
            Vector3 v3 = mapLayer.transform.localPosition;
            v3.x = minX_;
            mapLayer.transform.localPosition = v3;
        }
    }

    public virtual void OnClose()
    {
        isLock_ = false;
        AudioManager.GetInstance().PlayMainMusic();
        
        Vector3 v3 = mapLayer.transform.localPosition;
        v3.x = startPosX;
        HOTween.To(mapLayer.transform, startAnimTime, new TweenParms()
            .Prop("localPosition", v3)
            .OnComplete(End)).Play();
    }

    public virtual void OnTreasure()
    {
        if(PlayerInfo.GetInstance().GetLevel() < GlobalConfigManager.BaseLevelOfTreasure)
            WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_treasure_no_enough_level"), GlobalConfigManager.BaseLevelOfTreasure));
        else
            TreasureController.Create(this);
    }

    public virtual void  OpenHistory ( int chapterId )
    {
        MapStoryController mapStoryController = OnSelectNodeByChapterId(chapterId);
    }

    public virtual MapStoryController OnSelectNodeByChapterId(int chapterId)
    {
        return MapStoryController.Create(chapterId, GetPreEliteNode(chapterId));
    }

    /// <summary>
    /// On the guide path the created story view is pushed onto the navigator; outside the guide it
    /// is only created.
    /// </summary>
    public virtual void OnSelectFirstNode()
    {
        GameObject mapStoryController = MapStoryController.Create(FIRST_CHAPTER_ID, GetPreEliteNode(FIRST_CHAPTER_ID)).gameObject;
        if(GuideManager.GetInstance().IsWorking())
            NavigatorManager.GetInstance().PushUI(mapStoryController);
    }

    public virtual void OnSelectNode(MapNodeController node)
    {
        OnSelectNodeByChapterId(node.GetData().GetChapterId());
    }

    public virtual void CreateNode(Chapter node, bool isNewNode)
    {
        // The node is placed at the local position of the mapNodePos entry indexed by the
        // chapter's index, and taps on it come back through OnSelectNode.
        MapNodeController.Create(node, new SelectNodeCallback(OnSelectNode), nodeHolder, mapNodePos[node.GetIndex()].transform.localPosition, isNewNode);
    }

    public virtual void CreatePath(Chapter node, bool isNewNode)
    {
        // Path index - 1 leads into node index, so chapter 0 has no path. For index 3, mapPaths[2]
        // is shown statically, or animated when isNewNode is true.
        int index = node.GetIndex();
        if(index > 0)
        {
            if(!isNewNode)
                mapPaths[index-1].Display();
            else
                mapPaths[index-1].DoAnim();
        }
    }

    public virtual void PlayTreasureGame(JsonValue json)
    {        
        StartCoroutine(DelayPlayTreasureBattle(json));
    }

    private System.Collections.IEnumerator DelayPlayTreasureBattle(JsonValue json)
    {
        // Yielding a plain value waits one frame. The loop below polls the treasure animation each
        // frame and loads the battle scene only after it reports finished.
        yield return 2;

        treasureAnim.gameObject.SetActive(true);
        treasureAnim.DoAnim();
        while(!treasureAnim.IsFinish())
            yield return 2;

        BattleParams battleParams = new BattleParams(BattleSourceType.treasure, json);
        BattlePlayerScene battlePlayerScene = BattlePlayerScene.Create(battleParams);
        HTSceneManager.GetInstance().LoadScene(battlePlayerScene);
    }

    /// <summary>
    /// Returns the prefab of the first entry whose id matches, or null when none does; the default
    /// array has one entry for FIRST_CHAPTER_ID.
    /// </summary>
    private GameObject GetPreEliteNode(int chapterId)
    {
        foreach(EliteNodePair e in preEliteNodeObjects)
            if(e.id == chapterId)
                return e.preNode;

        return null;
    }

    private sealed class SelectNodeCallback : Boo.Lang.ICallable
    {
        private readonly System.Action<MapNodeController> action_;

        public SelectNodeCallback(System.Action<MapNodeController> action)
        {
            action_ = action;
        }

        public object Call(object[] args)
        {
            action_((MapNodeController)args[0]);
            return null;
        }
    }
}
