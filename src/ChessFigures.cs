/*
 * Hides every figure on wake; SetActive hides them all again and, when passed true, reveals one
 * figure chosen at random.
 */
using UnityEngine;
using DG.Tweening;

public class ChessFigures : MonoBehaviour {
    public GameObject[] figures;
	// Use this for initialization
	void Awake () {
        for (int i = 0; i < figures.Length; i++) {
            figures[i].SetActive(false);
        }
	}

    public void SetActive(bool isActive) {
        for (int i = 0; i < figures.Length; i++)
        {
            figures[i].SetActive(false);
        }

        if (isActive)
        {
            // Integer Random.Range excludes the upper bound.
            int randomFigure = Random.Range(0, figures.Length);
            figures[randomFigure].SetActive(isActive);
        }

    }
}
