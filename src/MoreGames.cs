/*
 * Two button handlers open the same store page through Application.OpenURL; About also records an
 * analytics event.
 */
using UnityEngine;

//Handles more games URL
public class MoreGames : MonoBehaviour 
{
	public void DevPage()
	{
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

	public void About()
	{
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
		Analytics.instance.UpdateAbout ();
	}
}
