// Stand-in for the game's AdMob component (banner and interstitial). No ad network here: each
// request is logged and counted.
using UnityEngine;

public class ADMob : MonoBehaviour
{
	public int bannersDestroyed, interstitialsShown;

	public void DestroyBanner()
	{
		bannersDestroyed++;
		Debug.Log("ADMob: banner removed");
	}

	public void InterstitialShow()
	{
		interstitialsShown++;
		Debug.Log("ADMob: interstitial requested");
	}
}
