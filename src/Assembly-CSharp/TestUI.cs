/*
 * A test panel for the message and UI lifecycle: each button sends notification 1 through
 * MessageCenter carrying its own text, and because the panel subscribes to 1, NotificationHandle
 * writes that text into the title. Lifecycle overrides log each stage, the show tween slides the
 * first button to local Y -95 and the close tween slides it to 102.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class TestUI : TestUIBase
{
    public const string NAME = "TestUI";

    public override List<uint> NotificationRegister()
    {
        List<uint> list = new List<uint>();
        list.Add(1);
        return list;
    }

    public override void NotificationHandle(uint msgID, params object[] content)
    {
        switch (msgID)
        {
            case 1:
                {
                    // content[0] is the string the click handlers send, such as click1.
                    Txt_Title.text = content[0].ToString();
                    break;
                }
            default:
                break;
        }
    }

    void BindingBtnEvent()
    {
        Btn_Click1.onClick.AddListener(BtnEvnt_Click1);
        Btn_Click2.onClick.AddListener(BtnEvnt_Click2);
    }

    void BtnEvnt_Click1()
    {
        Debug.Log("BtnEvnt_Click1");
        Singleton<MessageCenter>.Instance.SendNotification(1, "click1");
    }
    void BtnEvnt_Click2()
    {
        Debug.Log("BtnEvnt_Click2");
        Singleton<MessageCenter>.Instance.SendNotification(1, "click2");
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
        Debug.Log("TestUI OnInitialize");
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        // Expects at least two show parameters; fewer throws an index error.
        Debug.Log("TestUI OnShow " + paras[0].ToString() + " " + paras[1].ToString());
    }

    protected override void OnClose()
    {
        base.OnClose();
        Debug.Log("TestUI OnClose");
    }

    protected override void OnDestory()
    {
        base.OnDestory();
        Debug.Log("TestUI OnDestory");
    }

    protected override void DoShowAnimation()
    {
        base.DoShowAnimation();
        Btn_Click1.transform.DOLocalMoveY(-95, 1);
        Debug.Log("TestUI DoShowAnimation");
    }

    protected override void DoCloseAnimation(Action callback)
    {
        Debug.Log("TestUI DoCloseAnimation");
        // The close callback runs only after the one-second tween finishes, and is skipped when
        // null.
        Btn_Click1.transform.DOLocalMoveY(102, 1).OnComplete(() =>
        {
            if (callback != null)
            {
                Debug.Log("TestUI DoCloseAnimation Callback");
                callback();
            }
        });
    }
}
