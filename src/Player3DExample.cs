using UnityEngine;

// The script on the player's ball: it times the level and ends it at the goal. Moving the ball is left to
// physics and input.
public class Player3DExample : MonoBehaviour {
    public bool istimer = true;
    float time;

    void Update() {
        if (istimer) {
            time += Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Finish")) {
            FindObjectOfType<GameManager>().EndGame(time);
        }
    }

    // Power-up 1 has just destroyed the ground by a wall; a resting body sleeps and would not fall, so wake it.
    public void wakeUp() {
        GetComponent<Rigidbody>().WakeUp();
    }
}
