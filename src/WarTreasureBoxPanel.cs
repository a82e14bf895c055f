/*
 * Shows reward boxes: it saves the positions of the sample boxes and destroys those samples. It
 * then builds one box per reward item from preBoxes, chosen by the item's box type. Each box goes
 * to the matching saved position and drops with a growing delay. After delayChangeSceneTime the
 * panel destroys itself and calls the finish callback, so SetFinishCallback has to be called
 * before that time runs out. The reward may not hold more items than there are samples, and each
 * box type is a 1-based index into preBoxes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class WarTreasureBoxPanel : MonoBehaviour {

    public GameObject[]	preBoxes; // 0是黄在上面，1是蓝在上面, 2是绿在上面, 3是箱子
    public Transform[]  boxSamples;
    public Transform    boxHolder;
    
    public float delayTimePerBox;

    public float	delayChangeSceneTime;
    
    Vector3[]		boxesPos_;
    GameObject[]	boxes_;

    RewardInfo reward_;

    ICallable finishCallback_;

    /* for test */
    [NonSerialized]
    public const string TEST_REWARD_SRC = "[{\"type\":1702,\"data\":\"\",\"num\":2,\"boxType\":2},{\"type\":1702,\"data\":\"\",\"num\":2,\"boxType\":3},{\"type\":1502,\"data\":\"\",\"num\":1,\"boxType\":4}]";

    /* ctor */
    public WarTreasureBoxPanel() {
    }

    /* public methods */
    public static WarTreasureBoxPanel Create( GameObject preTreasureBox, RewardInfo reward ) {
        GameObject go = UnityEngine.Object.Instantiate( preTreasureBox ) as GameObject;
        WarTreasureBoxPanel obj = go.GetComponent<WarTreasureBoxPanel>();
        obj.Init( reward );
        return obj;
    }

    public virtual void Init(RewardInfo reward) {
        reward_ = reward;
        // 保存了位置，然后删除。后面重新构建
        // 这么做，是为了兼容老的代码，也可以用GridLayout之类的组件，代替它
        boxesPos_ = new Vector3[boxSamples.Length];
        for( int i = 0; i < boxSamples.Length; ++i ) {
            boxesPos_[i] = boxSamples[i].localPosition;
            // DestroyImmediate removes the samples at once, so only their positions remain.
            UnityEngine.Object.DestroyImmediate( boxSamples[i].gameObject );
        }

        boxes_ = new GameObject[reward_.GetItems().Count];

        int j = 0;
        foreach( KnapsackItem item in reward_.GetItems() ) {
            int iBoxType = item.GetBoxType();
            // Box type is 1-based: type 4 uses preBoxes[3].
            boxes_[j] = HTUtility.BuildPrefab( preBoxes[iBoxType-1], boxHolder );
            boxes_[j].transform.localPosition = boxesPos_[j];
            HTUtility.ChangeLayer( boxes_[j], "treasure", true );

            // Drop delays go 0, d, 2d, and so on, where d is delayTimePerBox.
            DropAnim( boxes_[j], j*delayTimePerBox, item );
            j++;
        }

        // This timer runs beside the drop animations, so the panel closes after
        // delayChangeSceneTime whether or not they have finished.
        StartCoroutine( DelayChangeScene() );
    }

    public virtual System.Collections.IEnumerator DelayChangeScene() {
        yield return new WaitForSeconds(delayChangeSceneTime);

        // Destroy takes effect at the end of the frame, so the callback below still runs.
        Destroy( gameObject );

        finishCallback_.Call( new object[0] );
    }

    public virtual void SetFinishCallback(ICallable callback) {
        finishCallback_ = callback;
    }

    void DropAnim( GameObject box, float delayTime, KnapsackItem item ) {
        TreasureDropBoxAnim anim = box.GetComponent<TreasureDropBoxAnim>();
        anim.PlayAnimation( delayTime, item );
    }

    public virtual void Main() {
    }
}
