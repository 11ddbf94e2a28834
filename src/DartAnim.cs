/*
 * While flying is set, the object moves toward goal at speed units per second, facing it and
 * showing the trail. On arrival it stops, tilts randomly, hides the trail and destroys itself
 * eight seconds later.
 */
using UnityEngine;
using System.Collections;

public class DartAnim : MonoBehaviour {
    public Transform goal;
    public float speed = 20f;
    public bool flying = false;
    public GameObject trail;
    
    void Start () {
		
	}

    IEnumerator destroyDart() {

        yield return new WaitForSeconds(8f);
        Destroy(gameObject);

    }

    // Update is called once per frame
    void Update () {

        if (flying == true) {
            
        transform.position = Vector3.MoveTowards(transform.position, goal.position, Time.deltaTime * speed);
            transform.LookAt(goal, Vector3.up); 
        trail.SetActive(true);

                // Exact comparison holds because MoveTowards returns the target itself once the
                // remaining distance fits in one step.
                if (transform.position == goal.position)
                {
                    StartCoroutine("destroyDart");

                flying = false;
                transform.Rotate(new Vector3(transform.rotation.x + Random.Range(-20, 20), transform.rotation.y + Random.Range(-20, 20), transform.rotation.z + Random.Range(-20, 20)));
                trail.SetActive(false);
                }
            
        }
    }
}
