/*
 * Checks the main menu and the social object's rating and sharing through Host. Each test loads a
 * scene with chosen prefs, taps buttons by command, and then reads prefs and Text objects.
 * Host.Load clears the prefs but not the static Facebook login state, so tests that depend on that
 * state log in or out first.
 */
using System.Linq;
using Soomla.Profile;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static soomla_for_face social => Host.Get<soomla_for_face>("social");
	static string text(string name) => Host.Get<UnityEngine.UI.Text>(name).text;
	static int pref(string key) => PlayerPrefs.GetInt(key);

	[Fact]
	public void Best_times_show_one_decimal_and_200_blank()
	{
		// Gives "200,2.25,3.25,...,12.25". The full-lap list swaps the leading 200 for 31.5.
		string times = "200" + string.Concat(Enumerable.Range(2, 11).Select(n => "," + n + ".25"));
		Host.Load("main_menu", ("highscore_list_half_lap", times), ("highscore_list_full_lap", "31.5" + times.Substring(3)));
		// The list object starts inactive, so this tap is what runs its Awake and OnEnable.
		Host.Run("tap highscores SetActive true");
		// Expected: 200 shows as a blank, 12.25 as "12.2", and 31.5 unchanged.
		Assert.Equal((" ", "12.2", "31.5", "2.2"), (text("one_way1"), text("one_way12"), text("full_lap1"), text("full_lap2")));
	}

	[Fact]
	public void Rating_the_app_gives_one_gear_and_opens_the_store_page()
	{
		Host.Load("main_menu", ("add_gears", "2"));
		// Two ratings starting from 2 gears end at 3, so only the first rating pays.
		string output = Host.Run("tap social openapp_page", "tap social openapp_page");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", output);
		Assert.Equal((3, 1, "3"), (pref("add_gears"), pref("app_rated"), text("gears")));
	}

	[Fact]
	public void Sharing_a_story_logs_in_first_then_gives_three_gears()
	{
		SoomlaProfile.Logout(Provider.FACEBOOK);
		Host.Load("level3");
		// With no login, the first share tap only logs in and posts nothing.
		Assert.DoesNotContain("story", Host.Run("tap social update_story"));
		Assert.True(SoomlaProfile.IsLoggedIn(Provider.FACEBOOK));
		Assert.Contains("FACEBOOK story: Uphill race", Host.Run("tap social update_story", "tap social update_story"));
		Assert.Equal((2, 1), (pref("add_gears"), pref("fb_share")));
		// The counts carry over the level change, because only Host.Load clears the prefs and
		// "load level4" does not.
		Host.Run("load level4", "tap social update_story", "tap social update_story");
		Assert.Equal((3, 3), (pref("add_gears"), pref("no_of_times_sharedfb")));
	}

	[Fact]
	public void Sharing_a_best_time_names_it_and_the_level_and_gives_gears_at_the_third_and_fifth()
	{
		SoomlaProfile.Login(Provider.FACEBOOK);
		Host.Load("level5", ("highscore_share_on_fb", "42"));
		// The message names the stored time, 42, and level5 as LEVEL 5.
		Assert.Contains("LESS THAN 42 SEC IN LEVEL 5.", Host.Run("tap social update_score_fb", "tap social update_score_fb"));
		Host.Run("tap social update_score_fb");
		Assert.Equal(1, pref("add_gears"));
		Host.Run("tap social update_score_fb", "tap social update_score_fb", "tap social update_score_fb");
		Assert.Equal((2, 5), (pref("add_gears"), pref("no_of_times_sharedfb_highscore")));
	}

	[Fact]
	public void Logging_out_makes_the_next_share_log_in()
	{
		SoomlaProfile.Login(Provider.FACEBOOK);
		Host.Load("level3");
		// GameObject has no Logout method, so the tap goes as a message to the social object's
		// scripts.
		Host.Run("tap social Logout");
		Assert.DoesNotContain("story", Host.Run("tap social update_score_fb"));
	}

	[Fact]
	public void The_gear_count_shows_on_the_main_menu_only()
	{
		Host.Load("main_menu", ("add_gears", "4"));
		Assert.Equal("4", text("gears"));
		Host.Load("level3");
		// This is called directly on a race level, where no gear Text was given, and the field
		// must stay null.
		social.openapp_page();
		Assert.Null(social.no_of_gears_text);
	}

	[Fact]
	public void The_main_menu_shows_an_interstitial_unless_ads_are_removed()
	{
		string output = Host.Load("main_menu");
		Assert.Contains("interstitial cached", output);
		Assert.Contains("interstitial shown", output);
		Assert.DoesNotContain("shown", Host.Load("main_menu", ("ads_removed", "1")));
	}

	[Fact]
	public void One_frame_rate_keeper_shows_the_loading_message_while_a_level_loads()
	{
		Host.Load("level1");
		Assert.Equal(60, Application.targetFrameRate);
		// First picks the oldest keeper. Load removes the unkept objects and appends the new
		// scene's objects, so kept ones stay ahead in Engine.objects.
		Canvas loading = Engine.objects.First(o => o.GetComponent<targetframerate>() != null).GetComponent<Canvas>();
		Assert.True(loading.enabled);
		Host.Run("frames 1");
		Assert.False(loading.enabled);
		Assert.Equal((2, 1), (Engine.objects.Count(o => o.name == "LOADING CANVAS"), Engine.objects.Count(o => o.GetComponent<targetframerate>() != null)));
	}
}
