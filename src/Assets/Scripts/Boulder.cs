/*
 * A timed hazard. On start it gets a random push and is set to be destroyed after duration
 * seconds. Each collision plays its sound, reports a living player to the GameController for death
 * and respawn, and a hit on a BoulderBorder gives it a new push.
 */
using UnityEngine;
using System.Collections;

public class Boulder : MonoBehaviour {

    GameController gamecontrollerReference;
    Rigidbody2D rigidReference;

    public float min;
    public float max;
    public float duration;

	public AudioClip boulderSound;

    // Use this for initialization
    void Start() {
        gamecontrollerReference = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        rigidReference = this.gameObject.GetComponent<Rigidbody2D>();
        StartCoroutine("WaitForDestruction");
        rigidReference.AddForce(randomVector());
    }

    
	void OnCollisionEnter2D(Collision2D other) {
		audio.PlayOneShot (boulderSound);
        if(other.gameObject.tag == "Player" && !other.gameObject.GetComponent<Character>().IsDead()) {
            gamecontrollerReference.playerDeadRespawn(other.gameObject.GetComponent<Character>().player);
        }
        if (other.gameObject.tag == "BoulderBorder")
        {
            rigidReference.AddForce(randomVector());
        }

    }

    /// <summary>
    /// Draws x and y from min to max, then negates both bounds, so successive pushes alternate
    /// sign: with min 2 and max 5, the next draw uses -2 and -5.
    /// </summary>
    public Vector2 randomVector()
    {
        float x = Random.Range(min, max);
        float y = Random.Range(min, max);
        min = -min;
        max = -max;
        return new Vector2(x, y);
    }

    IEnumerator WaitForDestruction()
    {
        yield return new WaitForSeconds(duration);
        Destroy(this.gameObject);
    }
}
