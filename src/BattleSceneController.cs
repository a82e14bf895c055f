/*
 * Scrolls two randomly chosen background scenes without end. Start places one at the origin and
 * one at enterPlaceX_. Each frame both move by moveSpeed_, not scaled by frame time. When the
 * scene at curIndex_ has passed sceneWidth_, it is destroyed and replaced by a new random prefab
 * at enterPlaceX_, and curIndex_ flips to the other slot.
 */
using UnityEngine;

[System.Serializable]
public class BattleSceneController : MonoBehaviour
{
    public Vector3 moveSpeed_;

    public float sceneWidth_;

    public float enterPlaceX_;

    public GameObject[] scenesPre_;

    private GameObject[] scenes_;

    private int curIndex_;

    public BattleSceneController()
    {
        moveSpeed_ = new Vector3(2f, -0.1f, 0f);
        enterPlaceX_ = -800.9f;
        scenes_ = new GameObject[2];
    }

    public virtual void Start()
    {
        scenes_[0] = (GameObject)Instantiate(scenesPre_[Random.Range(0, scenesPre_.Length)]);
        scenes_[0].transform.localPosition = new Vector3(0f, 0f, 0f);
        scenes_[1] = (GameObject)Instantiate(scenesPre_[Random.Range(0, scenesPre_.Length)]);
        scenes_[1].transform.localPosition = new Vector3(enterPlaceX_, 0f, 0f);
        curIndex_ = 0;
    }

    public virtual void Update()
    {
        scenes_[0].transform.Translate(moveSpeed_);
        scenes_[1].transform.Translate(moveSpeed_);
        if (!(scenes_[curIndex_].transform.localPosition.x <= sceneWidth_))
        {
            Destroy(scenes_[curIndex_]);
            scenes_[curIndex_] = null;
            scenes_[curIndex_] = (GameObject)Instantiate(scenesPre_[Random.Range(0, scenesPre_.Length)]);
            scenes_[curIndex_].transform.localPosition = new Vector3(enterPlaceX_, 0f, 0f);
            // With two slots the index alternates 0, 1, 0, so the check always follows the scene
            // that is farther along in x.
            curIndex_ = (curIndex_ + 1) % 2;
        }
    }

    public virtual void Main()
    {
    }
}
