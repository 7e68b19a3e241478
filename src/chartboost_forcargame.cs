using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Ad calls for soomla_for_face: cacheapps caches an interstitial, showInter shows one.
/// </summary>
public class chartboost_forcargame : MonoBehaviour {

	public void cacheapps(){
		Chartboost.cacheInterstitial (CBLocation.Default);
	}

	public void showInter(){
		Chartboost.showInterstitial (CBLocation.Default);
	}
}
