/*
 * Spawns a dart held in the hand, then on throw detaches it and starts its flight toward a
 * randomly chosen target. InstDarts must run before TrowDarts.
 */
using UnityEngine;

public class throwOnTarget : MonoBehaviour
{

    public GameObject darts;
    public Transform hand;
    public Transform[] target;
    GameObject dartsCurrent;

    void Start()
    {

        
    }

    public void InstDarts()
    {

        dartsCurrent = Instantiate(darts, hand);


    }



    public void TrowDarts()
    {

        dartsCurrent.transform.SetParent(null);
        dartsCurrent.GetComponent<DartAnim>().flying = true;
        dartsCurrent.GetComponent<DartAnim>().goal = target[Random.Range(0, target.Length)];


    }

}
