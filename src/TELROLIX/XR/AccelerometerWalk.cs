/*
 * Moves the Rigidbody along the head's facing direction by head pitch: a slight downward tilt
 * moves it forward and a slight upward tilt moves it backward.
 */
using UnityEngine;

namespace TELROLIX.XR
{

    public class AccelerometerWalk : MonoBehaviour
    {

        public GameObject head;
        // Speed
        private float speed = 10.0f;
        // RigidBody // used for physics
        private Rigidbody rigidBody;

        // Use this for initialization
        void Start()
        {
            rigidBody = GetComponent<Rigidbody>();
        }

        // Update is called once per frame
        void Update()
        {
            // eulerAngles.x lies in 0–360, so 5 to 10 degrees is a small downward pitch and 350 to
            // 355 a small upward one. A level head at 0 does not move.
            if (head.transform.eulerAngles.x >= 5f)
            {
                if (head.transform.eulerAngles.x <= 10f)
                {
                    rigidBody.MovePosition(transform.position + head.transform.forward * speed * Time.deltaTime);
                }
            }
            if (head.transform.eulerAngles.x >= 350f)
            {
                if (head.transform.eulerAngles.x <= 355f)
                {
                    rigidBody.MovePosition(transform.position + head.transform.forward * -speed * Time.deltaTime);
                }
            }
        }
    }
}
