/*
 * Teleports a ball with a short fade. Its sprite fades out over 0.1 seconds, its transform jumps
 * to the target position, the sprite fades back in over 0.1 seconds, and then the optional
 * callback runs. Execute never calls Completed, so the command stays in the container until
 * something else calls it.
 */
using UnityEngine;
using DG.Tweening;

namespace Fight.Props
{
    public class TransGateCommand : PropCommandBase
    {
        private Rigidbody2D target;
        private SpriteRenderer targetSprite;
        private Vector3 toPos;
        private Tweener tweener;
        private Color _originalColor;

        private System.Action _callback;

        public TransGateCommand(Rigidbody2D p, SpriteRenderer spt, Vector3 pos, System.Action completed)
            : base(EPropType.TransGate, EPropEffectTarget.Ball)
        {
            this.target = p;
            this.targetSprite = spt;
            this.toPos = pos;
            // The colour is saved at construction so Clear can restore it if a fade is cut short.
            this._originalColor = spt.color;
            _callback = completed;
        }

        public override void Clear()
        {
            tweener.Kill();
            targetSprite.color = _originalColor;
        }

        public override void Completed()
        {
            mContainer.RemoveCommand(this);
        }

        public override void Execute()
        {
            tweener = targetSprite.DOFade(0, 0.1f).OnComplete(() =>
            {
                target.transform.position = toPos;
                // Assigning the field again means Clear kills whichever fade phase is currently
                // running.
                tweener = targetSprite.DOFade(1, 0.1f).OnComplete(() =>
                {
                    if (_callback != null)
                    {
                        _callback();
                    }
                });
            });
        }

    }
}
