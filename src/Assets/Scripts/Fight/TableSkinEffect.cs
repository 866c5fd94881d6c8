/*
 * Drives four child objects of the table skin. A goal lights the goal that was scored in and hides
 * it again after GoalEffectTime. A win lights the winner's half until HideEffect. Awake finds the
 * children by name and starts with all four hidden.
 */
using UnityEngine;

namespace Fight
{
    // The table skin's effects (on Prefabs/Fight/TableBg): a goal lights the scored goal a moment, a win lights the winner's half.
    public class TableSkinEffect : MonoBehaviour, IGoalEffect, IWinEffect
    {
        public float GoalEffectTime = 1f;

        private GameObject _goalUp;
        private GameObject _goalDown;
        private GameObject _winUp;
        private GameObject _winDown;

        void Awake()
        {
            _goalUp = transform.Find("GoalEffectUp").gameObject;
            _goalDown = transform.Find("GoalEffectDown").gameObject;
            _winUp = transform.Find("WinEffectUp").gameObject;
            _winDown = transform.Find("WinEffectDown").gameObject;
            HideGoalEffect();
            ((IWinEffect)this).HideEffect();
        }

        void IGoalEffect.PlayEffect(EPlayerIndex index)
        {
            // Drops any pending hide, so a second goal within GoalEffectTime keeps its light for a
            // full GoalEffectTime.
            CancelInvoke("HideGoalEffect");
            // player One scores in the upper goal
            _goalUp.SetActive(index == EPlayerIndex.One);
            _goalDown.SetActive(index == EPlayerIndex.Two);
            Invoke("HideGoalEffect", GoalEffectTime);
        }

        void IWinEffect.PlayEffect(EPlayerIndex index)
        {
            // The winner's own half lights: player One's half is the lower one, opposite the upper
            // goal it scores into.
            _winDown.SetActive(index == EPlayerIndex.One);
            _winUp.SetActive(index == EPlayerIndex.Two);
        }

        void IWinEffect.HideEffect()
        {
            _winUp.SetActive(false);
            _winDown.SetActive(false);
        }

        private void HideGoalEffect()
        {
            _goalUp.SetActive(false);
            _goalDown.SetActive(false);
        }
    }
}
