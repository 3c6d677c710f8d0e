/*
 * Default settings stored by SaveManager: gyro and VR on, AR off.
 */
namespace TELROLIX
{
    namespace XR
    {
        [System.Serializable]
        public class SaveState
        {
            public bool useGyro =  true;
            public bool vrModeOn = true;
            public bool arModeOn = false;
        }
    }
}
