/*
 * Supplies the scene to load for an arena battle. One instance registers itself as a static
 * singleton in Awake. GetArenaBattleScene picks a random entry from the day list or the night list
 * by the local clock, and falls back to defaultScene_ when that list is empty.
 */
using UnityEngine;

[System.Serializable]
public class ScenePair
{
    public int id_;

    public GameObject sceneObj_;

    public RouteNamePair[] routeObjs_;

    public ScenePair()
    {
    }
}

[System.Serializable]
public class BattleSceneFactory : MonoBehaviour
{
    [System.NonSerialized]
    private static BattleSceneFactory instance_;

    public ScenePair defaultScene_;

    public ScenePair[] arenaScenes_;

    public ScenePair[] nightArenaScenes_;

    public BattleSceneFactory()
    {
    }

    public virtual void Awake()
    {
        // A second instance logs an error but still replaces the first one.
        if ((bool)instance_)
        {
            Debug.LogError("Constructor twice!!!");
        }

        instance_ = this;
    }

    public static BattleSceneFactory GetInstance()
    {
        return instance_;
    }

    public virtual ScenePair GetArenaBattleScene()
    {
        System.DateTime now = System.DateTime.Now;
        ScenePair[] candidates = nightArenaScenes_;
        // Only hours 7 to 17 count as day; at 6:59 or at 18:00 the night list is used.
        if (6 < now.Hour && now.Hour < 18)
        {
            candidates = arenaScenes_;
        }

        return ((candidates.Length == 0) ? defaultScene_ : candidates[Random.Range(0, candidates.Length)]);
    }

    private ScenePair FindScenePair(int id, ScenePair[] candidates)
    {
        foreach (ScenePair candidate in candidates)
        {
            if (candidate.id_ == id)
            {
                return candidate;
            }
        }

        return null;
    }

    public virtual void Main()
    {
    }
}
