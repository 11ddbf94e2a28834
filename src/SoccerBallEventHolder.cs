/*
 * Passes ThrowBall calls to the scene's SoccerBallController along with this holder's kid flag. It
 * finds the controller in Awake and searches again if it was not found then.
 */
using UnityEngine;

public class SoccerBallEventHolder : MonoBehaviour
{
    SoccerBallController _soccerBallController;

    [SerializeField]
    private bool _isFirstKid;

    private void Awake()
    {
        _soccerBallController = FindObjectOfType<SoccerBallController>();
    }

    public void ThrowBall()
    {
        if (_soccerBallController == null)
        {
            _soccerBallController = FindObjectOfType<SoccerBallController>();
        }
        if (_soccerBallController == null) return;
        _soccerBallController.ThrowBall(_isFirstKid);
    }
}
