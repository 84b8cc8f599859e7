using UnityEngine;

namespace CompleteProject
{
    public class PlayerMovement : MonoBehaviour
    {
        public float speed = 6f;            // The speed that the player will move at.

        Animator Playeranim;
        Vector3 movement;                   // The vector to store the direction of the player's movement.
        Rigidbody playerRigidbody;          // Reference to the player's rigidbody.
        int floorMask;                      // A layer mask so that a ray can be cast just at gameobjects on the floor layer.
        float camRayLength = 100f;          // The length of the ray from the camera into the scene.


        void Awake ()
        {
            // Create a layer mask for the floor layer.
            floorMask = LayerMask.GetMask ("Floor");
            // Set up references.
            Playeranim = GetComponent<Animator>();
            playerRigidbody = GetComponent <Rigidbody> ();
        }

        void FixedUpdate()
        {
            // Store the input axes.
            float h = Input.GetAxisRaw("Horizontal");
            // GetAxisRaw returns -1, 0 or 1 with no smoothing, so movement starts and stops
            // immediately.
            float v = Input.GetAxisRaw("Vertical");

            // Move the player around the scene.
            Move(h, v);
            Playeranim.SetFloat("Walking", Mathf.Max(Mathf.Abs(h), Mathf.Abs(v)));

            // Turn the player to face the mouse cursor.
            Turning ();

            // The held state, not the press or release edge, as FixedUpdate may not run on the
            // frame of the edge.
            if (Input.GetMouseButton(0))
            {
                Playeranim.SetBool("Fire", true);
            }
            else
            {
                Playeranim.SetBool("Fire", false);
            }
        }

        void Move (float h, float v)
        {
            // Set the movement vector based on the axis input.
            movement.Set (-h, 0f, -v);

            // A 0.1 dead zone keeps tiny axis values from playing the walk animation.
            if(( Mathf.Abs(h) > 0.1f ||  Mathf.Abs(v) > 0.1f ))
            {
                Playeranim.SetBool("Move", true);
            }

            else
            {
                Playeranim.SetBool("Move", false);
            }

            // Normalise the movement vector and make it proportional to the speed per second.
            movement = movement.normalized * speed * Time.deltaTime;

            // Move the player to it's current position plus the movement.
            playerRigidbody.MovePosition (transform.position + movement);
        }

        /// <summary>
        /// Only rays hitting the Floor layer within 100 units turn the player. If the cursor is off
        /// the floor, the rotation stays as it was.
        /// </summary>
        void Turning ()
        {
            // Create a ray from the mouse cursor on screen in the direction of the camera.
            Ray camRay = Camera.main.ScreenPointToRay (Input.mousePosition);

            // Create a RaycastHit variable to store information about what was hit by the ray.
            RaycastHit floorHit;

            // Perform the raycast and if it hits something on the floor layer...
            if(Physics.Raycast (camRay, out floorHit, camRayLength, floorMask))
            {
                // Create a vector from the player to the point on the floor the raycast from the mouse hit.
                Vector3 playerToMouse = floorHit.point - transform.position;

                // Ensure the vector is entirely along the floor plane.
                playerToMouse.y = 0f;

                // Create a quaternion (rotation) based on looking down the vector from the player to the mouse.
                Quaternion newRotation = Quaternion.LookRotation (playerToMouse);

                // Set the player's rotation to this new rotation.
                playerRigidbody.MoveRotation (newRotation);

            }
        }
    }
}
