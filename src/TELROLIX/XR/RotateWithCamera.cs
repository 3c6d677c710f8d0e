using UnityEngine;

namespace TELROLIX.XR
{
    /// <summary>
    /// Turns this object to the main camera's yaw, so a panel stays where the head looks.
    /// </summary>
    public class RotateWithCamera : MonoBehaviour
    {
        public bool m_RotateWithCamera = true;

        void Update()
        {
            if (m_RotateWithCamera)
                transform.rotation = Quaternion.Euler(0f, Camera.main.transform.eulerAngles.y, 0f);
        }
    }
}
