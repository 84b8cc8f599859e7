/*
 * Holds score and a seconds counter; Start publishes the static instance and starts counting, and
 * Update loads scene index 2 once player health reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GM : MonoBehaviour {

	public static GM gm;

	[Header ("Game Values")]
	public int score;
	[Header ("Game Values")]
	public int time;

	[SerializeField] private PlayerHealth playerHealth;
	private void Start () {
		gm = this;
        StartCoroutine(AddTime());
	}

    private void Update() {
		if (playerHealth.health <= 0) {
			Application.LoadLevel (2);
		}
	}


    IEnumerator AddTime() {
		while(playerHealth.health > 0) {
            yield return new WaitForSeconds(1);
			time++;
		}
	}
}
