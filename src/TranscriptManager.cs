/*
 * Loads three JSON configs (chapters, stories, story enemies) into lookup tables and keeps chapter
 * and story progress plus treasure counts, all behind one lazily created shared instance. Init
 * reads chapters first, then stories, then enemies, because each enemy is attached to a story
 * found by its story id. Ids follow one rule: a chapter id is a multiple of CHAPTER_NEXT_INTERVAL,
 * and a story id is its chapter id plus an index, so the Cal* helpers convert between them with
 * division and remainder. Progress is the story id kept by PlayerInfo, and OpenNextStory and
 * OpenNextChapter only move it forward. Treasure counts come from a server reply, and
 * IsRequireFetchTreasureInfo decides when to ask again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TranscriptManager : RootManager {

    [NonSerialized]
    static TranscriptManager instance_ = null;

    /* private data */
    [NonSerialized]
    const string CHAPTER_CONFIG_FILE_NAME = "GameConfigStoryBigMap";
    [NonSerialized]
    const string STORY_CONFIG_FILE_NAME   = "GameConfigStorySmallMap";
    [NonSerialized]
    public const string ENEMY_CONFIG_NAME = "GameConfigStoryEnemy";
    [NonSerialized]
    const string CONFIG_JSON_ROOT   = "root";
    [NonSerialized]
    const int CHAPTER_START_INDEX = 100;
    [NonSerialized]
    public const int CHAPTER_NEXT_INTERVAL = 100;

    Dictionary<int, Chapter> chapterData_;
    /// <summary>
    /// Stories of each chapter, in config order, keyed by chapter id.
    /// </summary>
    Dictionary<int, List<Story>> storyGroupData_;
    Dictionary<int, Story> storyIdMap_;
    /// <summary>
    /// Same stories as storyIdMap_, keyed by game object id for GetStoryWithGameObjectId.
    /// </summary>
    Dictionary<string, Story> storyData_;
    Dictionary<int, StoryEnemy> enemyConfigDic_;
    
    /// <summary>
    /// The final entry of the chapter config after Init, or null after Clear or when that config is
    /// empty.
    /// </summary>
    Chapter lastChapter_;

    [NonSerialized]
    long lastFetchTreasure_ = 0;

    protected int availableTreasureCount_ = 0;
    protected int treasureCount_ = 0;

    /* ctor */
    public TranscriptManager() {
        chapterData_ = new Dictionary<int, Chapter>();
        storyGroupData_ = new Dictionary<int, List<Story>>();
        storyIdMap_ = new Dictionary<int, Story>();
        storyData_ = new Dictionary<string, Story>();
        enemyConfigDic_ = new Dictionary<int, StoryEnemy>();
    }

    /* public methods */
    public static TranscriptManager GetInstance() {
        if( instance_ == null ) {
            instance_ = new TranscriptManager();
        }
        return instance_;
    }

    /// <summary>
    /// Clear does not reset the treasure counts or the fetch time. Call it before running Init
    /// again, because Dictionary.Add throws on keys that are already present.
    /// </summary>
    public virtual void Clear() {
        chapterData_.Clear();
        storyGroupData_.Clear();
        
        storyIdMap_.Clear();
        storyData_.Clear();
        enemyConfigDic_.Clear();

        lastChapter_ = null;
    }

    public override void Init() {
        // load chapters data
        JsonValue json = HTUtility.LoadJsonConfig( CHAPTER_CONFIG_FILE_NAME );
        JsonValue root = json.Get( CONFIG_JSON_ROOT );

        // Each chapter gets its position in the config as its index but is keyed by its own
        // chapter id.
        for( int i = 0; i < root.GetLength(); ++i ) {
            Chapter chapter = new Chapter();
            chapter.SetIndex( i );
            chapter.Init( root.Get( i ) );
            chapterData_.Add(chapter.GetChapterId(), chapter);
            lastChapter_ = chapter;
        }

        // load story data
        json = HTUtility.LoadJsonConfig( STORY_CONFIG_FILE_NAME );
        root = json.Get( CONFIG_JSON_ROOT );
        int iChapterId = 0;
        Story last = null;
        for( int i = 0; i < root.GetLength(); ++i ) {
            Story story = new Story();
            story.Init( root.Get( i ) );
            
            // A change of chapter id between two consecutive entries marks the previous story as
            // its chapter's boss. For example, stories 101, 102, 201 mark 102. This depends on the
            // config listing stories grouped by chapter.
            if( iChapterId != 0 && iChapterId != story.GetChapterId() 
                && last != null ) {
                last.SetBoss( true );
            }
            AddStoryToGroup( story );

            // Both Add calls throw if a game object id or story id appears twice.
            storyData_.Add( story.GetGameObjectId(), story );
            storyIdMap_.Add( story.GetStoryId(), story );

            iChapterId = story.GetChapterId();
            last = story;
        }

        // load story enemy data
        json = HTUtility.LoadJsonConfig( ENEMY_CONFIG_NAME );
        root = json.Get( CONFIG_JSON_ROOT );
        for( int i = 0; i < root.GetLength(); ++i ) {
            StoryEnemy enemy = new StoryEnemy();
            enemy.Init( root.Get( i ) );
            
            // Stories must already be loaded here, which is why this block runs after the story
            // loop.
            Story story = GetStory( enemy.GetStoryId() );
            story.AddEnemy( enemy );

            enemyConfigDic_.Add( enemy.GetEnemyId(), enemy );
        }
    }


    /// <summary>
    /// Replaces both counts with the server values and stamps the fetch time that
    /// IsRequireFetchTreasureInfo compares against.
    /// </summary>
    public virtual void FetchTreasureCount(JsonValue json) {
        availableTreasureCount_ = json.Get("availTreasureCount").GetInt();
        treasureCount_ = json.Get("treasureCount").GetInt();
        lastFetchTreasure_ = GameManager.GetInstance().GetCurrentTime();
    }

    public virtual void CheckStoryId() {
        int storyId = PlayerInfo.GetInstance().GetStoryId();

        // A story id of 0 means there is no progress yet, so progress starts at the first story of
        // chapter 100, which is 101.
        if( storyId == 0 ) {
            Chapter chapter = chapterData_[CHAPTER_START_INDEX];
            PlayerInfo.GetInstance().SetStoryId( chapter.GetChapterId()+1 );
        }
    }

    public virtual bool OpenNextStory( Story story ) {
        // Progress moves only when the finished story is at or past the current one. With progress
        // at 105, story 105 sets 106, while story 103 returns false.
        if( story.GetStoryId() < PlayerInfo.GetInstance().GetStoryId() ) {
            return false;
        }
        
        PlayerInfo.GetInstance().SetStoryId( story.GetStoryId()+1 );
        return true;
    }


    public virtual bool OpenNextChapter( Chapter chapter ) {
        Chapter next = null;
        // The next chapter's id is the current one plus 100, and a missing key leaves next null.
        // For example, chapter 200 opens 300 and sets progress to 301, unless progress is already
        // 301 or more.
        chapterData_.TryGetValue( chapter.GetChapterId() + CHAPTER_NEXT_INTERVAL, out next );
        if( next == null ) {
            return false;
        }
        
        int id = next.GetChapterId()+1;
        if( id <= PlayerInfo.GetInstance().GetStoryId() ) {
            return false;
        }

        SessionManager.GetInstance().SetOpenNode(true);
        PlayerInfo.GetInstance().SetStoryId( id );
        return true;
    }

    public virtual Story GetStoryWithGameObjectId( string key ) {
        // The indexer throws KeyNotFoundException for an unknown key, unlike GetStory, which
        // returns null.
        return storyData_[key];
    }

    public virtual Story GetStory( int storyId ) {
        Story story = null;
        storyIdMap_.TryGetValue( storyId, out story );
        return story;
    }

    public virtual List<Story> GetStories( int chapterId ) {
        return storyGroupData_[chapterId];
    }

    public virtual Chapter GetChapter( int key ) {
        return chapterData_[key];
    }

    public virtual Chapter GetChapterByStoryId(int storyId) {
        Chapter chapter = null;
        // Example: story 305 looks up chapter 300; an unknown chapter returns null.
        chapterData_.TryGetValue(CalChapterId(storyId), out chapter);
        return chapter;
    }


    public virtual Dictionary<int, Chapter> GetChapters() {
        return chapterData_;
    }

    /* inner methods */

    void AddStoryToGroup(Story story) {
        List<Story> group = null;
        // The first story of a chapter creates that chapter's list, and later stories append to
        // it.
        if( !storyGroupData_.TryGetValue( story.GetChapterId(), out group ) ) {
            group = new List<Story>();
            storyGroupData_.Add(story.GetChapterId(), group);
        }
        
        group.Add(story);
    }

    public virtual int CalChapterId(int storyId) {
        // Example: 305 / 100 = 3, times 100 gives chapter id 300.
        return CalChapter( storyId ) * CHAPTER_NEXT_INTERVAL;
    }
    
    /* 根据实际id计算支线id */
    public virtual int CalStoryIndex(int storyId) {
        // Example: 305 % 100 = 5.
        return storyId % CHAPTER_NEXT_INTERVAL;
    }

    /* 根据实际id计算章节id */
    public virtual int CalChapter(int storyId) {
        return storyId / CHAPTER_NEXT_INTERVAL;
    }
    
    /* 根据章节id计算index */
    public virtual int CalChapterIndex(int chapterId) {
        // Example: chapter 300 gives 3, minus 1 gives index 2, so chapter 100 is index 0.
        int chapter = chapterId / CHAPTER_NEXT_INTERVAL;
        return chapter-1;
    }

    /* 根据章节id计算支线的实际id */
    public virtual int CalStoryId(int chapterId, int storyIndex) {
        // Example: chapter 300 plus index 5 gives story 305.
        return chapterId+storyIndex;
    }

    public virtual Chapter GetLastChapter() {
        return lastChapter_;
    }

    public virtual int GetAvailableTreasureCount() {
        return availableTreasureCount_;
    }

    public virtual int GetTreasureCount() {
        return treasureCount_;
    }

    public virtual void SetTreasureCount(int treasureCount) {
        treasureCount_ = treasureCount;
    }

    public virtual void SetAvailableTreasureCount(int availableTreasureCount) {
        availableTreasureCount_ =  availableTreasureCount;
    }

    public virtual bool IsRequireFetchTreasureInfo() {
        // Time is cut into buckets of TreasureFetchInterval, and a fetch is needed once the
        // current bucket differs from the bucket of the last fetch. With an interval of 3600, a
        // fetch at 7000 (bucket 1) and a check at 7300 (bucket 2) returns true after only 300
        // units.
        int currentTime = (int)(GameManager.GetInstance().GetCurrentTime()/GlobalConfigManager.TreasureFetchInterval);
        int lastTime = (int)(lastFetchTreasure_/GlobalConfigManager.TreasureFetchInterval);
        return lastTime != currentTime;
    }
}
