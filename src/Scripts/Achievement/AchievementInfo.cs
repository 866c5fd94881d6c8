namespace Achievement
{
    // Runtime state of one AchievementData row.
    public class AchievementInfo
    {
        public uint ID;
        public uint GeneralID;
        public AchievementData Data;
        public int Progress;
        public EAchievementCompletedState IsCompleted;
    }
}
