// Message ids of MessageCenter. They are one uint space: a name in one enum and a name in another
// with the same number are the same message (gold changed is 17 everywhere).

public enum ENotifyDefine : uint
{
    RefreshWoodNum = 17,        // gold changed
    UpdataActivityButton = 20,  // hide the menu's Sign button
    FightOver = 101,            // a goal: content[0] = EPlayerIndex of the scorer
    RefreshScore = 102,
    ShowPropTimer = 103,        // EPlayerIndex, float duration
    ShowFreezingImg = 104,      // EPlayerIndex, bool frozen
    FightInitFinish = 105,      // WinScore is set
    ChangeTableSkin = 106,
}

public enum MessageID : uint
{
    UpdateGold = 17,
    CloseShop = 23,
    UpdateShopRMBConsume = 31,
}

public enum EUIMessageDefine : uint
{
    eUISend_SettlementUI_Success = 41,  // HintUI shows content[0] as a toast
}

// The fight side's names for the same messages.
public static class EMessage
{
    public const uint Goal = (uint)ENotifyDefine.FightOver;
    public const uint FightStartElement = (uint)ENotifyDefine.FightInitFinish;
    public const uint PlayerEffectBegin = (uint)ENotifyDefine.ShowPropTimer;
    public const uint PlayerFreezeEffect = (uint)ENotifyDefine.ShowFreezingImg;
    public const uint ChangeLevelShow = 107;
    public const uint RecoverLifeUIClose = 108;
}
