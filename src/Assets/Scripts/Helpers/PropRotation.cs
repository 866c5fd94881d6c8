/*
 * Spins this transform endlessly around local Z with DOTween, 90 degrees per duration.
 */
using DG.Tweening;
using UnityEngine;

public class PropRotation : MonoBehaviour
{
    Tweener _tweener;

    float _duration = 2f;

    public void StartRotate(float dir = 0.0f, float dua = 2f)
    {
        _duration = dua;
        // A zero or negative duration falls back to 2 seconds.
        if (_duration <= 0)
        {
            _duration = 2f;
        }

        if (_tweener != null)
        {
            _tweener.Kill();
        }

        // Zero or positive dir steps the angle down by 90 degrees and negative steps it up;
        // Incremental loops keep adding that step each cycle.
        float sign = dir >= 0 ? 1 : -1;
        _tweener = transform.DOLocalRotate(new Vector3(0, 0, transform.localEulerAngles.z - sign * 90),
            _duration, RotateMode.Fast).SetEase(Ease.Linear).
                SetLoops(-1, LoopType.Incremental);
    }

}
