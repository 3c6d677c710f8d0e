/*
 * Switches the scene between a stereo VR mode and a non-VR gyro mode, and keeps the choice in
 * SaveManager's state. Start applies the saved mode again. The button handler flips vrModeOn,
 * saves it, and applies the matching mode. Each mode sets the XR flag, shows or hides the
 * nonVRObjects, sets the camera clear flags and the button sprite, and writes all three state
 * flags before saving again. Update keeps the head object aligned with the tracked head rotation
 * in both modes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.XR;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

namespace TELROLIX.XR
{
    public class ViewModeSelect : MonoBehaviour
    {
        #region Singleton
        /// <summary>
        /// Set in Awake, so each new instance replaces the previous reference.
        /// </summary>
        public static ViewModeSelect instance;
        /// <summary>
        /// Index 0 is the VR-mode sprite and index 1 the gyro-mode sprite for the toggle button.
        /// </summary>
        public Sprite[] vrNvrSprites;

        public GameObject head;
        public Camera mainCamera;
        /// <summary>
        /// These objects are shown only in gyro mode and hidden in VR mode.
        /// </summary>
        public GameObject[] nonVRObjects;
        public bool useSkybox;

        public Image vrGyroBtnImage;

        private void Awake()
        {
            instance = this;
        }

        #endregion

        void Start()
        {

            // This relies on SaveManager having loaded its state in Awake. If useGyro is false,
            // neither branch runs and the scene keeps its current settings.
            if (SaveManager.Instance.state.useGyro && !SaveManager.Instance.state.vrModeOn)
            {
                OnSelectGyroMode();

                if (vrGyroBtnImage != null)
                {
                    vrGyroBtnImage.sprite = vrNvrSprites[1];
                }
            }
            else if (SaveManager.Instance.state.useGyro && SaveManager.Instance.state.vrModeOn)
            {
                OnSelectVRMode();

                if (vrGyroBtnImage != null)
                {
                    vrGyroBtnImage.sprite = vrNvrSprites[0];
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            head.transform.localRotation = InputTracking.GetLocalRotation(XRNode.Head);
        }

        public void OnClickVRGyroButton()
        {
            // The flipped flag is saved before the mode method runs, and that method then
            // overwrites all flags and saves again.
            SaveManager.Instance.state.vrModeOn = !SaveManager.Instance.state.vrModeOn;
            SaveManager.Instance.UpdateStats();
            if (SaveManager.Instance.state.useGyro && !SaveManager.Instance.state.vrModeOn)
            {
                OnSelectGyroMode();
            }
            else if (SaveManager.Instance.state.useGyro && SaveManager.Instance.state.vrModeOn)
            {
                OnSelectVRMode();
            }
        }

        public void OnSelectGyroMode()
        {
            if (vrGyroBtnImage != null)
            {
                vrGyroBtnImage.sprite = vrNvrSprites[1];
            }
            // Turning XR rendering off gives a single non-stereo view for gyro mode.
            XRSettings.enabled = false;
            EnableNonVRObjects();
            // Clear flags are set the same way in both modes, from useSkybox.
            if (useSkybox)
            {
                mainCamera.clearFlags = CameraClearFlags.Skybox;
            }
            else
            {
                mainCamera.clearFlags = CameraClearFlags.Color;
            }
            // Writing all three flags makes the saved state match the mode just applied, whatever
            // was stored before.
            SaveManager.Instance.state.useGyro = true;
            SaveManager.Instance.state.vrModeOn = false;
            SaveManager.Instance.state.arModeOn = false;
            SaveManager.Instance.UpdateStats();
        }

        public void OnSelectVRMode()
        {
            if (vrGyroBtnImage != null)
            {
                vrGyroBtnImage.sprite = vrNvrSprites[0];
            }
            XRSettings.enabled = true;
            DisableNonVRObjects();
            if (useSkybox)
            {
                mainCamera.clearFlags = CameraClearFlags.Skybox;
            }
            else
            {
                mainCamera.clearFlags = CameraClearFlags.Color;
            }
            SaveManager.Instance.state.useGyro = true;
            SaveManager.Instance.state.vrModeOn = true;
            SaveManager.Instance.state.arModeOn = false;
            SaveManager.Instance.UpdateStats();
        }

        IEnumerator GyroMode()
        {
            yield return null;
            XRSettings.enabled = false;
        }

        IEnumerator VRMode()
        {
            yield return null;
            XRSettings.enabled = true;
        }

        public void EnableNonVRObjects()
        {
            if (nonVRObjects.Length == 0)
            {
                return;
            }
            else
            {
                for (int i = 0; i < nonVRObjects.Length; i++)
                {
                    nonVRObjects[i].SetActive(true);
                }
            }
        }

        public void DisableNonVRObjects()
        {
            if (nonVRObjects.Length == 0)
            {
                return;
            }
            else
            {
                for (int i = 0; i < nonVRObjects.Length; i++)
                {
                    nonVRObjects[i].SetActive(false);
                }
            }
        }
    }
}
