/*
 * Shows a scrolling list of stages. Initialization loads the list, wires the close button and sets
 * the scroll content's row callback. Each show refreshes the gold label and row count, then
 * scrolls to the last level in the unlocked run at the start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Fight;

public class LevelUI : LevelUIBase
{
    public const string NAME = "LevelUI";

    public List<LevelData> LevelList;

    public LevelItem[] levelItems;

    void BindingBtnEvent()
    {
		Btn_Close.onClick.AddListener(BtnEvnt_Close);
	}

    // 关闭
    void BtnEvnt_Close()
    {
        Singleton<UIManager>.Instance.CloseGameUI(NAME);
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);

        // Must follow base.OnInitialize, because that call assigns Btn_Close.
        BindingBtnEvent();

        LevelList = Singleton<ConfigManager>.Instance.LevelData.GetStageList();

        UIDynamic_Content.UpdateItem2 = new UnityAction<GameObject, int, int>(UpdateLevelItem2);

        // A cache of LevelItem components by itemIndex, sized to the level count.
        levelItems = new LevelItem[LevelList.Count];
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);

        Txt_GoldNum.text = Singleton<PlayerData>.Instance.Gold.ToString();

        UIDynamic_Content.Init(LevelList.Count);

        // 默认跳转到最后一个已解锁的关卡
        int index = 0;
        // Stops at the first locked level. With unlocked, unlocked, locked, unlocked, the index is
        // 1. An empty list or a locked first level leaves it at 0.
        for (int i = 0; i < LevelList.Count; i++)
        {
            if (FightCommon.IsLevelUnlock(LevelList[i].ID))
            {
                index = i;
            }else
            {
                break;
            }
        }

        UIDynamic_Content.JumpToIndex(index);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    void UpdateLevelItem(GameObject item, int index)
    {
        item.GetComponent<LevelItem>().InitItem(LevelList[index]);
    }

    void UpdateLevelItem2(GameObject item, int index, int itemIndex)
    {
        // Fetches the component once per itemIndex and reuses it afterwards. itemIndex must be
        // below LevelList.Count.
        if (levelItems[itemIndex] == null)
        {
            levelItems[itemIndex] = item.GetComponent<LevelItem>();
        }
        levelItems[itemIndex].InitItem(LevelList[index]);
    }
}
