/*
 * Moves a physics body from the input axes. On the ground it sets velocity directly; on a ladder
 * it follows the camera's forward direction. In the air it adds steering and a gravity force,
 * since built-in gravity is off. Collision callbacks set grounded, climbing and facefirst, which
 * FixedUpdate reads and clears at its end. Landing on a Platform-tagged object creates a helper
 * transform parented to it, so the body rides along while still. It also plays and pauses the
 * footstep AudioSource using Health's in_air flag.
 */
using UnityEngine;

public class RigidController : MonoBehaviour {

    public float movespeed = 4;
    public float jumpspeed = 6;
    public float gravity = 15;
    public float slopelimit = 60;

    public bool Grounded{ get {return grounded;}}

    public bool facefirst;

    private int inAirCount = 0;

    private bool grounded;
    private bool climbing;
	
	private Camera cam;
	
	private Transform being_moved_by;

    private Health healthScript;

	void Start () {
		cam = FindObjectOfType(typeof(Camera)) as Camera;
		rigidbody.freezeRotation = true;
		rigidbody.useGravity = false;

        // This takes the first Health found in the scene, not necessarily one on this object.
        healthScript = FindObjectOfType(typeof(Health)) as Health;
	}

	void OnCollisionEnter(Collision c) {
		// Only the first contact point is tested. One helper exists at a time, until
		// OnCollisionExit with that platform destroys it.
		if(Vector3.Angle(Vector3.up, c.contacts[0].normal) < slopelimit &&
			c.transform.tag == "Platform" && being_moved_by == null) {
			
			GameObject o = new GameObject();
			o.name = "ControllerHelper";
			being_moved_by = o.transform;
			being_moved_by.position = transform.position;
			being_moved_by.parent = c.transform;
		}
	}

    void OnCollisionStay(Collision c) {
        foreach(ContactPoint cp in c.contacts) {
            if(Vector3.Angle(Vector3.up, cp.normal) < slopelimit) {
                grounded = true;
            }

            // A normal with |y| ≤ 0.1 is near horizontal, meaning a wall-like contact.
            if(cp.normal.y <= 0.1 && cp.normal.y >= -0.1) {
                facefirst = true;
            }
        }

    }
    void OnCollisionExit(Collision c) {
        // Vertical speed is divided by movespeed; with the default 4, an exit speed of 3 becomes
        // 0.75.
        if(c != null && c.collider != null && c.collider.name == "ladder") {
            /* so you don't shoot off the top when stepping off a ladder */
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y/movespeed, rigidbody.velocity.z);
        }

		if(being_moved_by && c.transform == being_moved_by.parent) {
            Destroy(being_moved_by.gameObject);
        }
    }

    void OnTriggerStay(Collider c) {
        if(c.name == "ladder") {
            climbing = true;
        }
    }
    void FixedUpdate () {
        Vector3 moveInput = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));

        // GetAxis eases toward zero after a key is released; checking the raw axis stops movement
        // at once.
        if(Input.GetAxisRaw("Horizontal") == 0) {
            moveInput.x = 0;
        }
        if(Input.GetAxisRaw("Vertical") == 0) {
            moveInput.z = 0;
        }

        // Normalizing keeps diagonal speed equal to straight speed before scaling by movespeed.
        moveInput.Normalize();
        moveInput = transform.TransformDirection(moveInput);
        moveInput *= movespeed;

        if(grounded) {
            inAirCount = 0;
        }else {
            inAirCount++;
        }
		
        // A jump trims horizontal speed by 1.25 and sets y to jumpspeed. With defaults 4 and 6, a
        // forward jump gives 3.2 forward and 6 up, before the division by mass below.
        if(Input.GetButton("Jump") && grounded) {
            moveInput /= 1.25f;
            moveInput.y = moveInput.y + jumpspeed;
        }
			
        if(grounded && !climbing) {
            moveInput /= rigidbody.mass;
            rigidbody.velocity = moveInput;
        }else if(climbing) {
            moveInput = cam.transform.forward;
            // The camera's forward is a unit vector, so any nonzero vertical part becomes ±3,
            // keeping the climb quick even when looking nearly level.
            if(moveInput.y > 0 && moveInput.y < 3) {
                moveInput.y = 3;
            }
            if(moveInput.y < 0 && moveInput.y > -3) {
                moveInput.y = -3;
            }

            // Backward input reverses the direction, and no vertical input holds the body still on
            // the ladder.
            if(Input.GetAxisRaw("Vertical") < 0) {
                moveInput *= -1f;
            }else if(Input.GetAxisRaw("Vertical") == 0) {
                moveInput = Vector3.zero;
            }
            moveInput /= rigidbody.mass;
            rigidbody.velocity = moveInput;
        }else {
            // In the air, steering is halved, and gravity comes only from this force.
            rigidbody.AddForce(moveInput/2);
            rigidbody.AddForce(0, -gravity, 0);
        }

        bool walking = false;
        if(Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0) {
            if(!healthScript.in_air || climbing) {
                if(!audio.isPlaying && !AudioListener.pause) {
                    audio.Play();
                }
                audio.volume = Mathf.Max(Mathf.Abs(Input.GetAxis("Horizontal")), Mathf.Abs(Input.GetAxis("Vertical")));
                walking = true;
            }
        }
        // Sound keeps playing while walking or while jump is held on the ground; otherwise it
        // pauses.
        if(walking || (Input.GetButton("Jump") && !healthScript.in_air)) {
        }else {
            if(audio.isPlaying) {
                audio.Pause();
            }
        }
		
		if(being_moved_by) {
			// A stopped body is pinned to the helper, which moves with the platform; a moving body
			// drags the helper along with it.
			if(rigidbody.velocity.magnitude == 0) {
				transform.position = being_moved_by.position;
			}else {
				being_moved_by.position = transform.position;
			}
		}

        // Cleared so the next step's collision callbacks must set them again.
        grounded = false;
        climbing = false;
        facefirst = false;
	}
}
