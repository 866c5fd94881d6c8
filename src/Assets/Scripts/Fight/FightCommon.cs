/*
 * Shared fight rules: game-type tests, stars from a final score, gold for stars, stage unlocking
 * and stage numbers.
 */
namespace Fight
{
    public static class FightCommon
    {
        private const uint FIRST_STAGE_BASE = 1000;
        private const int GOLD_PER_STAR = 20;

        public static bool IsBall(string name)
        {
            return name == "ball";
        }

        public static bool IsSingleOrStage(EGameType gameType)
        {
            return gameType == EGameType.Single || gameType == EGameType.Stage;
        }

        // Stars of a stage: none when not won, 3 when the opponent scored nothing, one less for each goal conceded (at least 1).
        public static int GetStarByScore(int score, int otherScore)
        {
            if (score <= otherScore)
            {
                return 0;
            }

            // 3–1 gives max(1, 2) = 2 stars; 5–4 gives max(1, -1) = 1.
            return System.Math.Max(1, 3 - otherScore);
        }

        public static int GetLevelPassGoldNum(uint levelId, int star)
        {
            // 20 gold per star: 3 stars give 60.
            return star * GOLD_PER_STAR;
        }

        public static bool IsLevelUnlock(uint levelId)
        {
            // A stage counts as unlocked once LocalRecord holds a score of 0 or more for it.
            return LocalRecord.Level_GetScore(levelId) >= 0;
        }

        public static int GetLevelNum(uint levelId)
        {
            // Stage ids count up from 1000, so 1003 is stage 3.
            return (int)(levelId - FIRST_STAGE_BASE);
        }
    }
}
