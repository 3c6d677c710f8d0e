/*
 * Moves the Rigidbody each frame from the first joystick's axes, taking forward and right from the
 * head so movement follows where the player looks.
 */
using UnityEngine;

namespace TELROLIX.XR {
    public class JoystickControl : MonoBehaviour
    {
        public GameObject head;
        private float speed = 10f;
        private Rigidbody rigidBody;

        // Use this for initialization
        void Start()
        {
            rigidBody = GetComponent<Rigidbody>();
        }

        // Update is called once per frame
        void Update()
        {
            // Each axis value scales speed per second. With vertical at 1, speed 10 and a 0.02 s
            // frame, the step is 0.2 units forward.
            rigidBody.MovePosition(transform.position + head.transform.forward * JoystickInput.GetJoystickAxis(JoystickInput.Axis.Vertical1) * speed * Time.deltaTime
                + head.transform.right * JoystickInput.GetJoystickAxis(JoystickInput.Axis.Horizontal1) * speed * Time.deltaTime);

            if (JoystickInput.GetJoystickButtonDown(JoystickInput.Button.A))
            {
            }
        }
    }
}
