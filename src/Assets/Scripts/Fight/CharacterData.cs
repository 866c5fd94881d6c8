/*
 * Holds one player's control, AI and score. Every change, including a reduce at 0 that leaves the
 * score at 0, sends RefreshScore through MessageCenter so listeners redraw.
 */
namespace Fight
{
    public class CharacterData
    {
        public PlayerControl pControl;
        public PlayerAI pAI;
        public int Score;

        public void AddScore()
        {
            Score++;
            RefreshScore();
        }

        public void ReduceScore()
        {
            if (Score > 0)
            {
                Score--;
            }
            RefreshScore();
        }

        public void Clear()
        {
            Score = 0;
            RefreshScore();
        }

        private void RefreshScore()
        {
            Singleton<MessageCenter>.Instance.SendNotification((uint)ENotifyDefine.RefreshScore);
        }
    }
}
