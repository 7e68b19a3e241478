/*
 * Connects the player to Facebook through Soomla Profile and rewards gears for rating the app and
 * sharing. Each gear count and share counter is kept in a field and mirrored to PlayerPrefs. The
 * on-screen gear text is refreshed only when the recorded level is 12. When the profile module is
 * ready, it asks the Chartboost helper to cache ads. When ads are not removed, it shows an
 * interstitial on arriving at level 12.
 */
using UnityEngine;
using Soomla.Profile;
using Soomla;
using UnityEngine.UI;


public class soomla_for_face : MonoBehaviour {

	private Provider targetProvider = Provider.FACEBOOK;
	public int app_rated;
	public int add_gears;
	public int no_of_times_sharedfb;
	public int no_of_times_sharedfb_highscore;
	public Text no_of_gears_text;
	public chartboost_forcargame add_caller;
	public int should_show_gear_or_not_levelno;
	private int ads_removed;


	void Awake(){
		// Read in Awake so that OnLevelWasLoaded has the ad flag even when it runs before Start.
		ads_removed = PlayerPrefs.GetInt ("ads_removed");
	}

	void OnLevelWasLoaded(int level)
	{
		// The loaded level index is stored here, and every later check against 12 reads it.
		should_show_gear_or_not_levelno = level;
		if(ads_removed==0){
			if(level==12)
			{
				add_caller.showInter();
			}
		}
		
	}
	void Start () {
		app_rated = PlayerPrefs.GetInt ("app_rated");
		add_gears = PlayerPrefs.GetInt ("add_gears");
		ads_removed = PlayerPrefs.GetInt ("ads_removed");
		no_of_times_sharedfb = PlayerPrefs.GetInt ("no_of_times_sharedfb");
		no_of_times_sharedfb_highscore = PlayerPrefs.GetInt ("no_of_times_sharedfb_highscore");
		// The Text reference is used only on level 12, the level where a gear label is expected.
		if (should_show_gear_or_not_levelno==12) {
			no_of_gears_text.text =PlayerPrefs.GetInt ("add_gears").ToString ();
		}

		
		// Handlers are attached before SoomlaProfile.Initialize so the initialized event is not
		// missed. Caching ads waits until the profile module is ready.
		ProfileEvents.OnSoomlaProfileInitialized += () => {
			add_caller.cacheapps();
		};

		
		ProfileEvents.OnUserRatingEvent += () => {


		};

		
		ProfileEvents.OnLoginFinished += (userProfile, payload) => {
			
		};

		
		ProfileEvents.OnGetContactsFinished += (provider, profiles, payload) => {
			
		};
		
		SoomlaProfile.Initialize();
	}
	

	void Update () {
		
	}

	public void openapp_page(){

		//add gear

		Debug.Log ("you have rated the app "+PlayerPrefs.GetInt ("app_rated"));
		// The gear is granted only while "app_rated" is 0. The store page opens either way.
		if (app_rated==0) {
			// The field and PlayerPrefs are updated together, so the reward survives restarts and
			// this instance also stays consistent.
			add_gears++;
			app_rated = 1;
			PlayerPrefs.SetInt ("app_rated",1);
			PlayerPrefs.SetInt ("add_gears",add_gears);
			if (should_show_gear_or_not_levelno==12) {
				no_of_gears_text.text =PlayerPrefs.GetInt ("add_gears").ToString ();
			}
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.eldelin.uphillraceoverthesea");
	}

	public void login_facebook() {
		SoomlaProfile.Login(targetProvider);
	}

	public void update_story() {
		Debug.Log ("YOU ARE UPDATING YOUR STORY");
		
		if (SoomlaProfile.IsLoggedIn(targetProvider)) {
			
			SoomlaProfile.UpdateStory (targetProvider, 
			                           "Uphill race: over the ocean", 
			                           "EXPERIANCE THE THRILL OF DRIVING UP NARROW TWISTED HILLS IN THE MIDDLE OF OCEAN!", 
			                           "GET IT ON GOOGLE PLAYSTORE", 
			                           "The thrill of driving on twisted narrow paths is the most adventouruos experiance you could ever have and with the clock behind you Show your NEED FOR SPEED", 
			                           "https://play.google.com/store/apps/details?id=com.eldelin.uphillraceoverthesea&hl=en", 
			                           "http://images.example/uphill/UPHILL_RUSH_PHOTOBUCKET.png");
			//add gear
			if (no_of_times_sharedfb<=2) {
				// The counter starts at 0, and shares at counts 0, 1 and 2 each give a gear, so
				// three gears in all. fb_share becomes 1 when the counter reaches 2. From count 3
				// on, the story is still posted but nothing is added.
				add_gears++;
				no_of_times_sharedfb++;
				if(no_of_times_sharedfb==2){
					PlayerPrefs.SetInt ("fb_share",1);
				}
				PlayerPrefs.SetInt ("no_of_times_sharedfb",no_of_times_sharedfb);
				PlayerPrefs.SetInt ("add_gears",add_gears);
				if (should_show_gear_or_not_levelno==12) {
					no_of_gears_text.text =PlayerPrefs.GetInt ("add_gears").ToString ();
				}
			}
		} else {
			// When not logged in, this only starts the login. Nothing is posted, so the player has
			// to share again afterwards.
			login_facebook();
		}
	}



	public void update_score_fb() {
		Debug.Log ("YOU ARE UPDATING YOUR Score to fb");
		int s = PlayerPrefs.GetInt ("highscore_share_on_fb");
		Debug.Log ("The score you will be uploading is " + s);

		if (SoomlaProfile.IsLoggedIn(targetProvider)) {
			
			SoomlaProfile.UpdateStory (targetProvider, 
			                           "Uphill race: over the ocean", 
			                           "CLOCKED IN LESS THAN " + s + " SEC IN LEVEL " +(Application.loadedLevel+1)+". IT'S TIME TO SHOW YOUR SPEED!", 
			                           "GET IT ON GOOGLE PLAYSTORE", 
			                           "The thrill of driving on twisted narrow paths is the most adventouruos experiance you could ever have and with the clock behind rises your instinct of NEED FOR SPEED", 
			                           "https://play.google.com/store/apps/details?id=com.eldelin.uphillraceoverthesea", 
			                           "http://images.example/uphill/UPHILL_RUSH_PHOTOBUCKET.png");
			// The counter moves from 0 to 5 across five shares. A gear is added only when it is 2
			// or 4 before the increment, so five shares give two gears and later shares give none.
			if (no_of_times_sharedfb_highscore<=4) {
				
				if(no_of_times_sharedfb_highscore==2 || no_of_times_sharedfb_highscore==4){
					add_gears++;
				}
				
				no_of_times_sharedfb_highscore++;
				PlayerPrefs.SetInt ("no_of_times_sharedfb_highscore",no_of_times_sharedfb_highscore);
				PlayerPrefs.SetInt ("add_gears",add_gears);
				if (should_show_gear_or_not_levelno==12) {
					no_of_gears_text.text =PlayerPrefs.GetInt ("add_gears").ToString ();
				}
			}
		} else {
			login_facebook();
		}
	}

	public void Logout() {
		// Logout is requested only for an active session.
		if (SoomlaProfile.IsLoggedIn(targetProvider)) {
			SoomlaProfile.Logout(targetProvider);
		}
	}



	

}
