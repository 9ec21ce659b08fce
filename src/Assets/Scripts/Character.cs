/*
 * Drives one player's character. Each frame it reads that player's keys, pushes the Rigidbody2D in
 * one direction under a speed cap, mirrors the direction into head and body animator flags, and
 * fires the player's attack. The player number selects both the key set and the attack: player 1
 * fires missiles, player 2 fires a recoil shot that throws itself back, player 3 fires harpoons,
 * and player 4 pushes nearby players away. Recoil and pushes both go through Knockback, which sets
 * impaired and so blocks movement, braking and attacks until KnockbackDuration clears it. Cooldown
 * limits the attack rate through canAttack.
 */
using UnityEngine;
using System.Collections;

public class Character : MonoBehaviour {

	public PlayerNumber player;
	public float offset;
	public GameObject prefab_leftMissile;
	public GameObject prefab_rightMissile;
	public GameObject prefab_upMissile;
	public GameObject prefab_downMissile;
	public GameObject prefab_leftHarpoon;
	public GameObject prefab_rightHarpoon;
	public GameObject prefab_upHarpoon;
	public GameObject prefab_downHarpoon;
	public GameObject prefab_leftRecoil;
	public GameObject prefab_rightRecoil;
	public GameObject prefab_upRecoil;
	public GameObject prefab_downRecoil;
	public float moving_speed = 6f;

	public float maxSpeed;
	public float moveForce; 
	public float cutMovementSpeed;
	public float recoilForce;
	public float pushRadius;
	public float pushForce;
	public float cooldownTime = 1f;
	
	/// <summary>
	/// The last direction moved, used to aim attacks. It is kept after keys are released, so a
	/// still character fires the way it last faced.
	/// </summary>
	private Movement lookingAt;
	
	public bool dead;
	public string characterName;
	private bool canAttack = true;
	
	public float knockbackDuration = 0.5f;
	
	/// <summary>
	/// The last key states, written as a side effect by the get methods and read directly by
	/// Update's braking branch.
	/// </summary>
	private bool up, down, left, right, action;
	
	/// <summary>
	/// While true, movement input, braking and attacks are ignored. Knockback sets it and
	/// KnockbackDuration clears it.
	/// </summary>
	private bool impaired;

	public Animator headAnimator;
	public Animator bodyAnimator;

	public AudioClip knockbackSound;
	
	/// <summary>
	/// Each player has a fixed key set: player 1 uses WASD with E, player 2 the arrows with Right
	/// Shift, player 3 keypad 8/4/5/6 with 9, and player 4 IJKL with O. Any other player number
	/// reads as not pressed.
	/// </summary>
	private bool getLeft () {
		switch (player) {
			case PlayerNumber.PLAYER1:
				left = Input.GetKey (KeyCode.A);
				break;
			case PlayerNumber.PLAYER2:
				left = Input.GetKey (KeyCode.LeftArrow);
				break;
			case PlayerNumber.PLAYER3:
				left = Input.GetKey (KeyCode.Keypad4);
				break;
			case PlayerNumber.PLAYER4:
				left = Input.GetKey (KeyCode.J);
				break;
			default:
				left = false;
				break;
		}
		return left;
	}
	
	private bool getRight() {
		switch (player) {
			case PlayerNumber.PLAYER1:
				right = Input.GetKey (KeyCode.D);
				break;
			case PlayerNumber.PLAYER2:
				right = Input.GetKey (KeyCode.RightArrow);
				break;
			case PlayerNumber.PLAYER3:
				right = Input.GetKey (KeyCode.Keypad6);
				break;
			case PlayerNumber.PLAYER4:
				right = Input.GetKey (KeyCode.L);
				break;
			default:
				right = false;
				break;
		}
		return right;
	}
	
	private bool getUp() {
		switch (player) {
			case PlayerNumber.PLAYER1:
				up = Input.GetKey (KeyCode.W);
				break;
			case PlayerNumber.PLAYER2:
				up = Input.GetKey (KeyCode.UpArrow);
				break;
			case PlayerNumber.PLAYER3:
				up = Input.GetKey (KeyCode.Keypad8);
				break;
			case PlayerNumber.PLAYER4:
				up = Input.GetKey (KeyCode.I);
				break;
			default:
				up = false;
				break;
		}
		return up;
	}
	
	private bool getDown() {
		switch (player) {
			case PlayerNumber.PLAYER1:
				down = Input.GetKey (KeyCode.S);
				break;
			case PlayerNumber.PLAYER2:
				down = Input.GetKey (KeyCode.DownArrow);
				break;
			case PlayerNumber.PLAYER3:
				down = Input.GetKey (KeyCode.Keypad5);
				break;
			case PlayerNumber.PLAYER4:
				down = Input.GetKey (KeyCode.K);
				break;
			default:
				down = false;
				break;
		}
		return down;
	}
	
	private bool getAction() {
		switch (player) {
			case PlayerNumber.PLAYER1:
				action = Input.GetKey (KeyCode.E);
				break;
			case PlayerNumber.PLAYER2:
				action = Input.GetKey (KeyCode.RightShift);
				break;
			case PlayerNumber.PLAYER3:
				action = Input.GetKey (KeyCode.Keypad9);
				break;
			case PlayerNumber.PLAYER4:
				action = Input.GetKey (KeyCode.O);
				break;
			default:
				action = false;
				break;
		}
		return action;
	}
	
	public string GetCharacterName() {
		return characterName;
	}
	
	public void SetCharacterName(string newName) {
		characterName = newName;
	}
	
	public bool IsDead() {
		return dead;
	}
	
	public void SetDead(bool isDead) {
		dead = isDead;
	}
	
	public void SetImpaired(bool isImpaired) {
		impaired = isImpaired;
	}
	
	/// <summary>
	/// The current velocity is zeroed before the force is added, so the push replaces running speed
	/// instead of adding to it. AddForce uses only the x and y of the vector.
	/// </summary>
	public void Knockback(Vector3 knockback, Movement fallingDirection) {
		audio.PlayOneShot(knockbackSound);
		impaired = true;
		rigidbody2D.velocity = new Vector3 (0f, 0f, 0f);
		rigidbody2D.AddForce(knockback);
		switch (fallingDirection) {
			case Movement.UP:
				break;
			case Movement.DOWN:
				break;
			case Movement.RIGHT:
				break;
			case Movement.LEFT:
				break;
		}
		StartCoroutine("KnockbackDuration");
	}
	
	/// <summary>
	/// After knockbackDuration seconds, movement and attacks are accepted again.
	/// </summary>
	private IEnumerator KnockbackDuration() {
		yield return new WaitForSeconds(knockbackDuration);
		impaired = false;
	}
		
	
	void Start () {
		// The Animator on this object replaces bodyAnimator, so only headAnimator has to be
		// assigned elsewhere.
		bodyAnimator = gameObject.GetComponent<Animator>();
	}
	
	void Update () {
		// Directions are tried in the order up, right, down, left, so only one is applied per
		// frame; holding up and right moves up only. Each getter runs before the impaired test, so
		// in the else branch all four key fields hold this frame's state, even while impaired.
		if (getUp() && !impaired) {
			lookingAt = Movement.UP;
			headAnimator.SetBool("up", true);
			headAnimator.SetBool("down", false);
			headAnimator.SetBool("left", false);
			headAnimator.SetBool("right", false);
			headAnimator.SetBool("lookingUp", true);
			headAnimator.SetBool("lookingDown", false);
			headAnimator.SetBool("lookingLeft", false);
			headAnimator.SetBool("lookingRight", false);
			
			bodyAnimator.SetBool("up", true);
			bodyAnimator.SetBool("down", false);
			bodyAnimator.SetBool("left", false);
			bodyAnimator.SetBool("right", false);
			bodyAnimator.SetBool("lookingUp", true);
			bodyAnimator.SetBool("lookingDown", false);
			bodyAnimator.SetBool("lookingLeft", false);
			bodyAnimator.SetBool("lookingRight", false);
			// Force is added only while below maxSpeed in that direction, and any overshoot is
			// then clamped with its sign kept. With maxSpeed 5, a y velocity of 5.4 becomes 5.
			if (rigidbody2D.velocity.y < maxSpeed) {
				rigidbody2D.AddForce(Vector2.up * moveForce);
			}
			if (Mathf.Abs (rigidbody2D.velocity.y) > maxSpeed) {
				rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, Mathf.Sign (rigidbody2D.velocity.y) * maxSpeed);
			}
		} else if (getRight() && !impaired) {
			lookingAt = Movement.RIGHT;
			headAnimator.SetBool("up", false);
			headAnimator.SetBool("down", false);
			headAnimator.SetBool("left", false);
			headAnimator.SetBool("right", true);
			headAnimator.SetBool("lookingUp", false);
			headAnimator.SetBool("lookingDown", false);
			headAnimator.SetBool("lookingLeft", false);
			headAnimator.SetBool("lookingRight", true);
			
			bodyAnimator.SetBool("up", false);
			bodyAnimator.SetBool("down", false);
			bodyAnimator.SetBool("left", false);
			bodyAnimator.SetBool("right", true);
			bodyAnimator.SetBool("lookingUp", false);
			bodyAnimator.SetBool("lookingDown", false);
			bodyAnimator.SetBool("lookingLeft", false);
			bodyAnimator.SetBool("lookingRight", true);
			if (rigidbody2D.velocity.x < maxSpeed) {
				rigidbody2D.AddForce(Vector2.right * moveForce);
			}
			if (Mathf.Abs (rigidbody2D.velocity.x) > maxSpeed) {
				rigidbody2D.velocity = new Vector2 (Mathf.Sign (rigidbody2D.velocity.x) * maxSpeed, rigidbody2D.velocity.y);
			}	
		} else if (getDown() && !impaired) {
			lookingAt = Movement.DOWN;

			headAnimator.SetBool("up", false);
			headAnimator.SetBool("down", true);
			headAnimator.SetBool("left", false);
			headAnimator.SetBool("right", false);
			headAnimator.SetBool("lookingUp", false);
			headAnimator.SetBool("lookingDown", true);
			headAnimator.SetBool("lookingLeft", false);
			headAnimator.SetBool("lookingRight", false);

			bodyAnimator.SetBool("up", false);
			bodyAnimator.SetBool("down", true);
			bodyAnimator.SetBool("left", false);
			bodyAnimator.SetBool("right", false);
			bodyAnimator.SetBool("lookingUp", false);
			bodyAnimator.SetBool("lookingDown", true);
			bodyAnimator.SetBool("lookingLeft", false);
			bodyAnimator.SetBool("lookingRight", false);
			// Mirrors the upward case with a negated force, pushing while the y velocity is above
			// -maxSpeed.
			if (rigidbody2D.velocity.y > -maxSpeed) {
				rigidbody2D.AddForce(-Vector2.up * moveForce);
			}
			if (Mathf.Abs (rigidbody2D.velocity.y) < -maxSpeed) {
				rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, -Mathf.Sign (rigidbody2D.velocity.y) * maxSpeed);
			}
		} else if (getLeft() && !impaired) {
			lookingAt = Movement.LEFT;
			
			headAnimator.SetBool("up", false);
			headAnimator.SetBool("down", false);
			headAnimator.SetBool("left", true);
			headAnimator.SetBool("right", false);
			headAnimator.SetBool("lookingUp", false);
			headAnimator.SetBool("lookingDown", false);
			headAnimator.SetBool("lookingLeft", true);
			headAnimator.SetBool("lookingRight", false);
			
			bodyAnimator.SetBool("up", false);
			bodyAnimator.SetBool("down", false);
			bodyAnimator.SetBool("left", true);
			bodyAnimator.SetBool("right", false);
			bodyAnimator.SetBool("lookingUp", false);
			bodyAnimator.SetBool("lookingDown", false);
			bodyAnimator.SetBool("lookingLeft", true);
			bodyAnimator.SetBool("lookingRight", false);
			if (rigidbody2D.velocity.x > -maxSpeed) {
				rigidbody2D.AddForce(-Vector2.right * moveForce);
			}
			if (Mathf.Abs (rigidbody2D.velocity.x) < -maxSpeed) {
				rigidbody2D.velocity = new Vector2 (-Mathf.Sign (rigidbody2D.velocity.x) * maxSpeed, rigidbody2D.velocity.y);
			}
		} else {
			// With no direction applied, at most one axis is braked per frame, checked in the
			// order up, down, right, left. A speed beyond cutMovementSpeed is cut to it; with
			// cutMovementSpeed 1, a y velocity of 3 becomes 1. The impaired tests let a knockback
			// keep its full speed.
			if (!up && rigidbody2D.velocity.y > cutMovementSpeed && !impaired) {
				bodyAnimator.SetBool("up", false);
				rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, cutMovementSpeed);
			} else if (!down && rigidbody2D.velocity.y < -cutMovementSpeed && !impaired) {
				bodyAnimator.SetBool("down", false);
				rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, -cutMovementSpeed);
			} else if (!right && rigidbody2D.velocity.x > cutMovementSpeed && !impaired) {
				bodyAnimator.SetBool("right", false);
				rigidbody2D.velocity = new Vector2 (cutMovementSpeed, rigidbody2D.velocity.y);
			} else if (!left && rigidbody2D.velocity.x < -cutMovementSpeed && !impaired) {
				bodyAnimator.SetBool("left", false);
				rigidbody2D.velocity = new Vector2 (-cutMovementSpeed, rigidbody2D.velocity.y);	
			}
		}
			
		// An attack needs the action key, no impairment and a finished cooldown. Cooldown then
		// starts for every player number, even when lookingAt matches no case.
		if (getAction() && !impaired && canAttack) {
			if (!impaired) {
				switch (player) {
					case PlayerNumber.PLAYER1:
						switch (lookingAt) {
							case Movement.UP:
								// Projectiles spawn offset units from the centre along the facing
								// direction.
								Instantiate (prefab_upMissile, gameObject.transform.position + new Vector3 (0, offset, 0), gameObject.transform.rotation);
								break;
							case Movement.DOWN:
								Instantiate (prefab_downMissile, transform.position + new Vector3 (0, -offset, 0), gameObject.transform.rotation);
								break;
							case Movement.LEFT:
								Instantiate (prefab_leftMissile, transform.position + new Vector3 (-offset, 0, 0), gameObject.transform.rotation);
								break;
							case Movement.RIGHT:
								Instantiate (prefab_rightMissile, transform.position + new Vector3 (offset, 0, 0), gameObject.transform.rotation);
								break;
							default:
								break;
						}
						break;
					case PlayerNumber.PLAYER2:
						switch (lookingAt) {
							case Movement.UP:
								Instantiate (prefab_upRecoil, gameObject.transform.position + new Vector3 (0, offset, 0), gameObject.transform.rotation);
											// Player 2 throws itself the opposite way with
											// recoilForce, which also impairs it for
											// knockbackDuration.
											Knockback(Vector3.down * recoilForce, Movement.DOWN);
								break;
							case Movement.DOWN:
								Instantiate (prefab_downRecoil, transform.position + new Vector3 (0, -offset, 0), gameObject.transform.rotation);
									Knockback(Vector3.up * recoilForce, Movement.UP);
								break;
							case Movement.LEFT:
								Instantiate (prefab_leftRecoil, transform.position + new Vector3 (-offset, 0, 0), gameObject.transform.rotation);
									Knockback(Vector3.right * recoilForce, Movement.RIGHT);
								break;
							case Movement.RIGHT:
								Instantiate (prefab_rightRecoil, transform.position + new Vector3 (offset, 0, 0), gameObject.transform.rotation);
									Knockback(Vector3.left * recoilForce, Movement.LEFT);
								break;
							default:
								break;
						}
						break;
					case PlayerNumber.PLAYER3:
						switch (lookingAt) {
							case Movement.UP:
								Instantiate (prefab_upHarpoon, gameObject.transform.position + new Vector3 (0, offset, 0), gameObject.transform.rotation);
								break;
							case Movement.DOWN:
								Instantiate (prefab_downHarpoon, transform.position + new Vector3 (0, -offset, 0), gameObject.transform.rotation);
								break;
							case Movement.LEFT:
								Instantiate (prefab_leftHarpoon, transform.position + new Vector3 (-offset, 0, 0), gameObject.transform.rotation);
								break;
							case Movement.RIGHT:
								Instantiate (prefab_rightHarpoon, transform.position + new Vector3 (offset, 0, 0), gameObject.transform.rotation);
								break;
							default:
								break;
						}
						break;
					case PlayerNumber.PLAYER4:
						// Finds colliders within pushRadius on the Player layer only, with the
						// depth range limited to zero.
						Collider2D[] hit = Physics2D.OverlapCircleAll(new Vector2 (transform.position.x, transform.position.y ), pushRadius, (1 << LayerMask.NameToLayer ("Player")), 0f, 0f);
						foreach (Collider2D i in hit) {
							// The circle also finds this character, which is skipped.
							if (i.gameObject != this.gameObject) {
								// The push is the offset from this character to the target times
								// pushForce, so a target twice as far away, still inside the
								// radius, is pushed twice as hard.
								Vector3 temp = new Vector3(i.transform.position.x - transform.position.x,i.transform.position.y - transform.position.y, 0);
								Movement fall;
								// The fall direction follows the axis with the larger offset. Ties
								// go to the vertical axis and a zero offset counts as positive, so
								// an offset of (1, -3) gives DOWN.
								if (Mathf.Abs(i.transform.position.x - transform.position.x) > Mathf.Abs(i.transform.position.y - transform.position.y)) {
									if (i.transform.position.x - transform.position.x >= 0) {
										fall = Movement.RIGHT;
									} else {
										fall = Movement.LEFT;
									}
								} else {
									if (i.transform.position.y - transform.position.y >= 0) {
										fall = Movement.UP;
									} else {
										fall = Movement.DOWN;
									}
									
								}
								// Every collider on the Player layer must carry a Character, since
								// the lookup result is used directly.
								i.gameObject.GetComponent<Character>().Knockback(temp*pushForce, fall);
							}
						}
						break;
					default:
						break;
				}
			StartCoroutine("Cooldown");

			}
		}
		

	}

	/// <summary>
	/// canAttack is cleared in the same frame as the attack, because the coroutine runs up to its
	/// first yield when it is started.
	/// </summary>
	private IEnumerator Cooldown() {
		canAttack = false;
		yield return new WaitForSeconds(cooldownTime);
		canAttack = true;
	}
}
