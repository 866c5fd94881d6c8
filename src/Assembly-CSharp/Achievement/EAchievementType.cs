namespace Achievement
{
    public enum EAchievementType
    {
        StagePass = 1,
        FixedScore = 2,

        FirstBlood = 3, // 首胜
        WinCount = 4, //连胜
        LuckeyBall = 5, // 好球帧
        TragicBall = 6, // 倒霉蛋
        GoalMaster = 7, // 得分王
        FreezingGoal = 8, //冰封得分
        HitMaster = 9, // 击球王
        HitCount = 10, // 击球强者
        GoalCount = 11, // 得分众多
        DefeatAI1 = 12, // 击败AI1
        DefeatAI2 = 13, // 击败AI2
        DefeatAI3 = 14, // 击败AI3
        DefeatAI4 = 15, // 击败AI4

        CompletelySucceed = 16, // 无伤通关
        CompletelyFail = 17 // 一球不得
    }
}
