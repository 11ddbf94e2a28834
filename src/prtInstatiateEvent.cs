/*
 * Spawns prefabs from prt under root transforms, so prt needs at least three entries and root two;
 * the second method also fires damage2.
 */
using UnityEngine;

public class prtInstatiateEvent : MonoBehaviour
{
    public GameObject[] prt;

    public Transform[] root;
    public void PrtInstantiate0()
    {
        Instantiate(prt[0], root[0].transform);
        Instantiate(prt[1], root[1].transform);
    }

    public void PrtInstantiate1()
    {
        Instantiate(prt[2], root[1].transform);
        GetComponent<Animator>().SetTrigger("damage2");
    }
}
