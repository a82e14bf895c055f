/*
 * Draws one reward icon with its amount and shows a detail tip when tapped. Create loads the item
 * prefab. Init hides all four icon holders, then turns on only those that match the item's kind:
 * sailor tokens and armament step books get a frame sprite plus an inner icon, super sailors use
 * the sailor holder alone, and everything else uses the plain item icon. OnRewardDetail picks a
 * localized text and a font size by item type and passes them to LightTipController at the tapped
 * object's position.
 */
using UnityEngine;
using System;

[Serializable]
public class StoryRewardController : MonoBehaviour
{
    private static string GUI_PATH = "GUI/Transcript/StoryRewardItem";

    private const string SAILOR_TOKEN_SPRITE = "sailor_token_frame";

    private const string ICON_FRAME_SPRITE = "frame_2";

    public Transform itemIconTrans;
    public Transform numTrans;
    public Transform sailorTokenIconTrans;

    public Transform armamentIconTrans;

    public Transform sailorIconTrans;

    private KnapsackItem item_;

    public static StoryRewardController Create(KnapsackItem item)
    {
        GameObject obj = GameObject.Instantiate(Resources.Load(GUI_PATH)) as GameObject;
        StoryRewardController inst = obj.GetComponent<StoryRewardController>();
        inst.Init(item);
        return inst;
    }

    public virtual void Init(KnapsackItem item)
    {
        item_ = item;

        // Starting with every holder hidden means only the holders chosen below end up visible.
        NGUITools.SetActive(itemIconTrans.gameObject, false);
        NGUITools.SetActive(sailorTokenIconTrans.gameObject, false);
        NGUITools.SetActive(sailorIconTrans.gameObject, false);
        NGUITools.SetActive(armamentIconTrans.gameObject, false);

        // The first matching check wins, so an item that reports more than one kind is drawn as
        // the earliest one in this chain.
        if (item_.IsSailorToken())
        {
            NGUITools.SetActive(itemIconTrans.gameObject, true);
            NGUIUtility.SetSprite(SAILOR_TOKEN_SPRITE, itemIconTrans, true);

            NGUITools.SetActive(sailorTokenIconTrans.gameObject, true);
            NGUIUtility.SetSprite(item_.GetRewardIcon(), sailorTokenIconTrans);
        }
        else if (item_.IsSuperSailor())
        {
            NGUITools.SetActive(sailorIconTrans.gameObject, true);
            NGUIUtility.SetSprite(item_.GetRewardIcon(), sailorIconTrans);
        }
        else if (item_.IsArmamentStepBook())
        {
            NGUITools.SetActive(itemIconTrans.gameObject, true);
            NGUIUtility.SetSprite(ICON_FRAME_SPRITE, itemIconTrans, true);

            NGUITools.SetActive(armamentIconTrans.gameObject, true);
            NGUIUtility.SetSprite(item_.GetRewardIcon(), armamentIconTrans);
        }
        else
        {
            NGUITools.SetActive(itemIconTrans.gameObject, true);
            NGUIUtility.SetSprite(item_.GetRewardIcon(), itemIconTrans, true);
        }

        // The amount label is optional in the prefab; when it is present, an amount of zero or
        // less hides it and ends Init.
        if (null != numTrans)
        {
            if (item_.GetNum() <= 0)
            {
                NGUITools.SetActive(numTrans.gameObject, false);
                return;
            }
            // Coin amounts are formatted by CurrencyUtility.CutDownNum; other types print the
            // plain number.
            if(item_.GetItemType() == KnapsackType.Coin)
            {
                NGUIUtility.SetLabelText(CurrencyUtility.CutDownNum(item_.GetNum()), numTrans);
            }
            else
            {
                NGUIUtility.SetLabelText(item_.GetNum().ToString(), numTrans);
            }

        }
    }

    public virtual void End()
    {
        // Detaching first removes the object from the parent's children at once, since Destroy
        // only takes effect later in the frame.
        transform.parent = null;
        GameObject.Destroy(gameObject);
    }

    public virtual void OnRewardDetail(GameObject target)
    {
        string desc = "No Detail";
        int fontSize = 10;

        KnapsackType type = item_.GetItemType();

        // For the book, sailor and token types, a positive amount picks a text with the amount
        // filled in, and zero or less picks the general reward text; the font size follows the
        // chosen text.
        if (type == KnapsackType.ExpBook1)
        {
            if (item_.GetNum() > 0)
            {
                desc = string.Format(LanguageManager.GetInstance().GetText("light_tip_vip_small_book_detail"), item_.GetNum());
                fontSize = 16;
            }
            else
            {
                desc = LanguageManager.GetInstance().GetText("light_tip_reward_small_book_detail");
                fontSize = 14;
            }
            
        }
        else if (type == KnapsackType.ExpBook3)
        {
            if (item_.GetNum() > 0)
            {
                desc = string.Format(LanguageManager.GetInstance().GetText("light_tip_vip_large_book_detail"), item_.GetNum());
                fontSize = 16;
            }
            else
            {
                desc = LanguageManager.GetInstance().GetText("light_tip_reward_large_book_detail");
                fontSize = 14;
            }
            
        }
        else if (type == KnapsackType.Sailor)
        {
            if (item_.GetNum() > 0)
            {
                desc = LanguageManager.GetInstance().GetText(string.Format(LanguageManager.GetInstance().GetText("dialog_get_normal_sailor_notify"), item_.GetNum()));
                fontSize = 14;
            }
            else
            {
                desc = LanguageManager.GetInstance().GetText("light_tip_reward_sailors_detail");
                fontSize = 14;
            }

        }
        else if (type == KnapsackType.Coin)
        {
            // Coin and repute always format the amount into their text, even when it is 0, at size
            // 10.
            desc = string.Format(LanguageManager.GetInstance().GetText("light_tip_vip_coin_detail"), item_.GetNum());
            fontSize = 10;
        }
        else if (type == KnapsackType.Repute)
        {
            desc = string.Format(LanguageManager.GetInstance().GetText("light_tip_vip_repute_detail"), item_.GetNum());
            fontSize = 10;
        }
        else if (type == KnapsackType.SailorToken ||
            type == KnapsackType.Sailor4Token ||
            type == KnapsackType.Sailor5Token)
        {
            if (item_.GetNum() > 0)
            {
                // The token text includes both the amount and the linked sailor's localized name.
                desc = string.Format(LanguageManager.GetInstance().GetText("light_tip_vip_token_detail"), item_.GetNum(), item_.GetSailor().GetLocalName());

                fontSize = 15;
            }
            else
            {
                desc = string.Format(LanguageManager.GetInstance().GetText("light_tip_reward_token_detail"), item_.GetSailor().GetLocalName());
                fontSize = 18;
            }
        }
        else if (type == KnapsackType.SuperSailor && item_.GetSailor() != null)
        {
            // A super sailor without a linked sailor fails this check and falls through to the
            // item's own description below.
            desc = string.Format(LanguageManager.GetInstance().GetText("light_tip_reward_boss_detail"), item_.GetSailor().GetLocalName());
            fontSize = 16;
        }
        else
        {
            // Any other type uses the item's own description at size 14.
            desc = item_.GetDesc();
            fontSize = 14;
        }
        // The tip appears at the tapped object's world position.
        LightTipController.Create(desc, fontSize , target.transform.position);
    }
}
