/*
 * Drives a character that alternately carries one of two figure sets to its board slot. Start
 * spawns both sets at their start points and opens the walk gate either now or after three
 * seconds. Each time the gate is open, Update plays the current side's move trigger and closes the
 * gate. putChess places that set on its slot, hides it ten seconds later, reopens the gate after
 * six seconds and switches sides.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening.Core;


public class ChessPlayer : MonoBehaviour
{
    public Transform hand;
    public ChessFigures chess;
    public Transform[] positionShess;
    public Transform[] startPos;
    GameObject chessNew;

    bool canWalk = false;
    Animator anim;
    string anim1 = "ChessMove1";
    string anim2 = "ChessMove2";
    bool playA1 = true;

    ChessFigures ch1;
    ChessFigures ch2;

    public bool wait3Sec;


    // Use this for initialization
    void Start()
    {

        // Passing true keeps the prefab's world placement instead of treating it as local to the
        // new parent.
        ch1 = Instantiate(chess, startPos[0], true);
        ch2 = Instantiate(chess, startPos[1], true);
        anim = GetComponent<Animator>();
        if (wait3Sec)
        {
            StartCoroutine(CanWalk(3));
        }
        else
        {
            canWalk = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
       
        walking();
        
    }

    /// <summary>
    /// Reparenting to the hand makes the current set follow the hand's transform.
    /// </summary>
    void pickUpChess()
    {
        if (playA1)
        {
            ch1.transform.SetParent(hand);
        }
        else
        {
            ch2.transform.SetParent(hand);
        }
    }

    void putChess()
    {
        if (playA1)
        {
            ch1.transform.SetParent(positionShess[0]);
            ch1.transform.rotation = positionShess[0].rotation;
            ch1.transform.position = positionShess[0].position;
            StartCoroutine(destrChess(ch1, 10));
            StartCoroutine(CanWalk(6));
            playA1 = false;
        }
        else
        {
            ch2.transform.SetParent(positionShess[1]);
            ch2.transform.rotation = positionShess[1].rotation;
            ch2.transform.position = positionShess[1].position;
            StartCoroutine(destrChess(ch2, 10));
            StartCoroutine(CanWalk(6));
            playA1 = true;
        }
    }

    /// <summary>
    /// Because playAnim1 and playAnim2 clear canWalk, each opening of the gate fires exactly one
    /// trigger.
    /// </summary>
    void walking()
    {
        if (canWalk == true)
        {
            if (playA1)
            {
                
                playAnim1();
            }
            else
            {
                playAnim2();
            }

        }
    }

    IEnumerator destrChess(ChessFigures ch, float timeLife)
    {
        yield return new WaitForSeconds(timeLife);
        ch.SetActive(false);
    }

    IEnumerator CanWalk(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        canWalk = true;
    }

    void playAnim1()
    {
        // Re-activating draws a new random figure, and the set is reset to its start pose before
        // the trigger fires.
        ch1.SetActive(true);
        ch1.transform.position = startPos[0].transform.position;
        ch1.transform.rotation = startPos[0].transform.rotation;
        anim.SetTrigger(anim1);
        canWalk = false;
    }

    void playAnim2()
    {
        ch2.SetActive(true);
        ch2.transform.position = startPos[1].transform.position;
        ch2.transform.rotation = startPos[1].transform.rotation;
        anim.SetTrigger(anim2);
        canWalk = false;
    }   
}
