/*
 * Controls a falling enemy's 2D physics. FixedUpdate caps its downward speed, tightening the cap
 * while playerScript.gravBoost is set. While playerScript.isBlackHole is set, it switches gravity
 * off and pulls the body toward the black-hole object. When the black hole ends, gravity returns
 * to origGrav, which SetGravity also updates, and the enemy is destroyed on entering a "killzone"
 * trigger or when Die is called.
 */
using UnityEngine;

[System.Serializable]
public class enemyScript : MonoBehaviour
{

		private float terminalVel = -5;
		private float origTV;
		public string enemyColor; // yellow, green, purple, red, blue (not gold)
		public int scoreValue = 1;
		public bool isAlive = true;
		public bool isSound = true;
		public GameObject blackHoleObject;
		public bool findOnce = true;

		public float origGrav;

		public ContactPoint2D contact; //the point of impact

		public virtual void Awake ()
		{
				// The starting gravity scale is kept so it can be restored after a black hole.
				origGrav = rigidbody2D.gravityScale;
				origTV = terminalVel;
				//check sound settings
				if (PlayerPrefs.HasKey ("Sound")) {

						// Sound is on unless the stored setting is exactly 0, and on by default
						// when never stored.
						if (PlayerPrefs.GetInt ("Sound") == 0) {
								isSound = false;
						} else {
								isSound = true;
						}

				} else {
						isSound = true;
				}
		}

		public virtual void Start ()
		{
		}

		//this is our fixed update
		public virtual void FixedUpdate ()
		{
				if (playerScript.gravBoost) {
						terminalVel = -1;
				} else if (terminalVel != origTV)
						terminalVel = origTV;

				// A velocity below the cap means falling faster, so y is clamped to the cap: -5
				// normally, -1 during a gravity boost.
				if (rigidbody2D.velocity.y < terminalVel) {
						Vector2 tempV = rigidbody2D.velocity;
						tempV.y = terminalVel;
						rigidbody2D.velocity = tempV;
				}

				//black hole physics
				if (playerScript.isBlackHole) {


						// Runs once per black-hole episode, zeroing vertical speed and looking up
						// the clone by name; findOnce is re-armed when the episode ends.
						if (findOnce) {

								//reset y velocity

								Vector2 tempV = rigidbody2D.velocity;
								tempV.y = 0;
								rigidbody2D.velocity = tempV;

								blackHoleObject = GameObject.Find ("black hole(Clone)");
								findOnce = false;
						} //end find once

						rigidbody2D.gravityScale = 0;

						//attract to BH
						Vector2 posRelative = blackHoleObject.transform.position - transform.position;
						// The pull falls off with the square of distance: at 2 units r2 is 4 and
						// the force is 200 / 4 = 50.
						float r2 = posRelative.sqrMagnitude;
						if (r2 <= 0.0001f) // already in target, don't move, and avoid dividing by zero
								return;
						// Attract.
						rigidbody2D.AddForce (200.0f * posRelative.normalized / r2);

				} else { //endif black hole
						if (!findOnce)
								findOnce = true;
						rigidbody2D.gravityScale = origGrav;
				}
		}

		public virtual void Update ()
		{
		}

		public virtual void OnTriggerEnter2D (Collider2D other)
		{
				if (other.tag == "killzone") {
						Destroy (gameObject);
				}
		}


		public virtual void OnTriggerStay2D (Collider2D other)
		{
		}

		public virtual void OnCollisionStay2D (Collision2D collisionInfo)
		{
		}

		public virtual void SetGravity (float g)
		{
				rigidbody2D.gravityScale = g;
				// Updating origGrav too makes the new scale survive the restore after a black
				// hole.
				origGrav = g;
		}

		public virtual void Die ()
		{
				Destroy (gameObject);
		}



}
