/*
 * Sets the UI CanvasScaler's width-or-height match once at Start, from how the screen's aspect
 * ratio compares with a fixed reference ratio.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELROLIX.UI
{
	//Canvas Scaler to adjust for 4:3 screens
	public class CanvasScaler : MonoBehaviour
	{
		float matchWidth;
		float refScreenRatio = 1.7777778f;
		float thisScreenRatio = 1.7777778f;
		float matchHeight = 1f;

		private void Start () 
		{
			thisScreenRatio = (float) Screen.width / Screen.height;

			// A 1920x1080 screen (1.7777778) matches height (1). A 1024x768 screen (1.333) falls
			// below the reference and matches width, because matchWidth is left at its default of
			// 0.
			if (thisScreenRatio >= refScreenRatio)
				GetComponent<UnityEngine.UI.CanvasScaler> ().matchWidthOrHeight = matchHeight;
			else
				GetComponent<UnityEngine.UI.CanvasScaler> ().matchWidthOrHeight = matchWidth;
		}
	}
}
