/*
 * Builds one chapter's map screen. Init loads the chapter's map sprite and numbered title, marks
 * each story as cleared, fight or locked against the player's progress, and spawns a clickable
 * node for every unlocked story, plus an optional elite entry. Spawned nodes and the elite copy
 * have their UIButtonMessage target set to this object, so taps come back to OnSelectNode or
 * OnSelectEliteNode. Each node is named with the story's game object id, and OnSelectNode uses
 * that name to look the story up again before opening a StoryController. Create is the entry
 * point, and Init must run before any handler because it sets the chapter id they read.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MapStoryController : UIRootComponent
{
    private static string GUI_PATH = "GUI/Transcript/MapStoryController";
    private static string STAR_PATH = "GUI/Transcript/SailorStar{0}";
    /// <summary>
    /// Story id opened by OnSelectFirstNode; it is fixed rather than taken from the chapter.
    /// </summary>
    private const int FIRST_STORY_ID = 101;
    /// <summary>
    /// Pads one-digit chapter numbers: index 2 gives "03.Name", while index 11 uses DOUBLE_FORMAT
    /// and gives "12.Name".
    /// </summary>
    private const string SINGLE_FORMAT = "0{0}.{1}";
    private const string DOUBLE_FORMAT = "{0}.{1}";

    public UILabel titleLabel;
    public GameObject mapLayer;
    public GameObject mapSprite;
    private int chapterId_;

    public static MapStoryController Create(int chapterId, GameObject preEliteNode)
    {
        GameObject obj = GameObject.Instantiate(Resources.Load(MapStoryController.GUI_PATH)) as GameObject;
        MapStoryController inst = obj.GetComponent<MapStoryController>();
        inst.Init(chapterId, preEliteNode);
        return inst;
    }

    public virtual void Init(int chapterId, GameObject preEliteNode)
    {
        // Set first, because every later lookup in Init reads chapterId_.
        SetChapterId(chapterId);

        Chapter chapter = TranscriptManager.GetInstance().GetChapter(chapterId_);

        NGUIUtility.AddSprite(mapSprite, chapter.GetMapAtlasPath(), chapter.GetMapSpriteName());
        
        string chapterName = LanguageManager.GetInstance().GetText(GlobalConfig.GetChapterName(chapterId_));
        string format = DOUBLE_FORMAT;
        // The index is zero based, so index 8 shows as 9 and still gets the padded format, while
        // index 9 shows as 10 unpadded.
        if (chapter.GetIndex() + 1 < 10)
        {
            format = SINGLE_FORMAT;
        }
        titleLabel.text = string.Format(format, chapter.GetIndex()+1, chapterName);

        int playerChapter = PlayerInfo.GetInstance().GetChapterId();
        int playerStory = PlayerInfo.GetInstance().GetStoryId();
        bool isCleared = false;
        // Any chapter before the player's is finished as a whole, so all its stories count as
        // cleared whatever their ids.
        if (chapterId_ < playerChapter)
        {
            isCleared = true;
        }

        List<Story> stories = TranscriptManager.GetInstance().GetStories(chapterId_);
        foreach (Story story in stories)
        {

            // In the player's current or a later chapter, ids below the player's story id are
            // cleared, the equal id is the one to fight, and higher ids are locked.
            if (isCleared)
            {
                story.SetClearedType();
            }
            else if (story.GetStoryId() < playerStory)
            {
                story.SetClearedType();
            }
            else if (story.GetStoryId() == playerStory)
            {
                story.SetFightType();
            }
            else
            {
                story.SetLockType();
            }

            // Locked stories get no node at all, so only cleared and fight stories appear on the
            // map.
            if (!story.IsLock())
            {
                CreateNode(story);
            }
        }


        // Without an elite template the method stops here; the story nodes created above stay.
        if (preEliteNode == null)
        {
            Debug.Log("elite node is null");
            return;
        }
        if (EliteStoryManager.GetInstance().IsEliteStoryUnlock(chapterId_))
        {
            // The clone is parented under this controller, and pointing its button at this object
            // routes its tap to OnSelectEliteNode.
            GameObject node = HTUtility.BuildPrefab(preEliteNode, transform);

            UIButtonMessage message = node.GetComponent<UIButtonMessage>();
            message.target = gameObject;
        }
    }

    public virtual void OnClose()
    {
        EndWithMask();
    }

    public virtual void OnSelectFirstNode()
    {
        GameObject storyObj = StoryController.Create(TranscriptManager.GetInstance().GetStory(FIRST_STORY_ID)).gameObject;
        // The panel is created in every case; it is pushed onto the navigator only while the guide
        // is running.
        if (GuideManager.GetInstance().IsWorking())
            NavigatorManager.GetInstance().PushUI(storyObj);
    }

    public virtual void OnSelectNode(GameObject levelNode)
    {
        // This lookup works because CreateNode named each node object with the story's game object
        // id.
        Story storyTemp = TranscriptManager.GetInstance().GetStoryWithGameObjectId(levelNode.name);
        StoryController.Create(storyTemp);
    }

    public virtual void OnSelectEliteNode(GameObject eliteNode)
    {
        EliteStoryController.Create(chapterId_);
    }

    public virtual void CreateNode(Story node)
    {
        StoryEnemy boss = node.GetLastEnemy();
        GameObject nodeObj = null;
        // The last enemy's star count picks the look. At 4 or more stars the boss prefab is used
        // even if the story isn't flagged as a boss. Below 4, GetPrefab still returns the boss
        // prefab when the story is flagged as a boss.
        if (boss.GetStar() >= 4)
        {
            nodeObj = GameObject.Instantiate(Resources.Load(node.GetBossPrefab())) as GameObject;
        }
        else
        {
            nodeObj = GameObject.Instantiate(Resources.Load(node.GetPrefab())) as GameObject;
        }
        nodeObj.name = node.GetGameObjectId();
        // Unity keeps the world scale when a parent is assigned, which changes localScale; saving
        // it here and restoring it below keeps the prefab's own size.
        Vector3 scaleTemp = nodeObj.transform.localScale;

        nodeObj.transform.parent = mapLayer.transform;

        // Position comes straight from the story's map coordinates in the map layer's local space,
        // with z fixed at -1.
        nodeObj.transform.localPosition = new Vector3(node.GetX(), node.GetY(), -1);
        nodeObj.transform.localScale = scaleTemp;

        // The star badge goes under the prefab's "StarPoint" child.
        AddStar(boss.GetStar(), nodeObj.transform.FindChild("StarPoint"));

        UIButtonMessage message = nodeObj.GetComponent<UIButtonMessage>();
        
        if (null != message)
        {
            message.target = gameObject;
        }
    }

    private void AddStar(int star, Transform starPoint)
    {
        // The star count selects the prefab: 3 stars loads "GUI/Transcript/SailorStar3".
        GameObject starObj = GameObject.Instantiate(Resources.Load(string.Format(STAR_PATH, star))) as GameObject;
        NGUIUtility.SetParent(starObj, starPoint.gameObject);
    }

    public virtual void SetChapterId(int val)
    {
        chapterId_ = val;
    }

}
