/*
 * Throws a ball between two local positions using DOTween. The forward transform travels between
 * the two positions, eased by ForwardCurve. Meanwhile, the up transform moves its local y toward
 * _flyHeight, eased by HeightCurve, and the forward transform spins. All three tweens share
 * _animationDuration.
 */
using Assets.Scripts.Quests;
using DG.Tweening;
using UnityEngine;

public class SoccerBallController : MonoBehaviour
{
    [SerializeField] private AnimationCurve ForwardCurve;
    [SerializeField] private AnimationCurve HeightCurve;

    [SerializeField] private Transform _ballUp;
    [SerializeField] private Transform _ballForward;

    [SerializeField, DropProperty(DropPropertyAttribute.Type.LocalPosition)]
    private Vector3 _startPos;
    [SerializeField, DropProperty(DropPropertyAttribute.Type.LocalPosition)]
    private Vector3 _endPos;
    
    [SerializeField]
    private float _animationDuration = 1;

    [SerializeField]
    private float _rotationSpeed = 1;

    [SerializeField]
    private float _flyHeight = 1;

    public void ThrowBall(bool _isFirstKid)
    {
        // A missing transform or curve makes the throw do nothing.
        if (_ballForward == null || HeightCurve == null || _ballUp == null || ForwardCurve == null) return;

        // The first kid throws from start to end; any other throw goes from end to start.
        if (_isFirstKid)
        {
            _ballForward.localPosition = _startPos;
            _ballForward.DOLocalMove(_endPos, _animationDuration).SetEase(ForwardCurve);
            _ballUp.DOLocalMoveY(_flyHeight, _animationDuration).SetEase(HeightCurve);
        }
        else
        {
            _ballForward.localPosition = _endPos;
            _ballForward.DOLocalMove(_startPos, _animationDuration).SetEase(ForwardCurve);
            _ballUp.DOLocalMoveY(_flyHeight, _animationDuration).SetEase(HeightCurve);
        }
        // The rotation target is _rotationSpeed degrees on each axis. For example, 720 gives two
        // full turns per axis over the throw, because FastBeyond360 keeps values past 360.
        _ballForward.DORotate(new Vector3(1,1,1) * _rotationSpeed, _animationDuration, RotateMode.FastBeyond360);
    }

    [ContextMenu("FromFirstToSecond")]
    public void Test()
    {
        ThrowBall(false);
    }
}
