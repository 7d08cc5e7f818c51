/*
 * Checks the main menu's single-player features in-process: the first-start profile, the daily
 * bonus, the prize wheel, settings, the shop, the back key on each stage and the HUD values.
 * Several tests call Restart, which starts a new Game on the same prefs file, to check that a
 * value chosen in one start is still there in the next.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Profile_is_set_up_on_the_first_start_and_kept()
    {
        Game game = new Game();
        string screen = game.Screen();
        // A first start with no saved prefs gives a numbered guest name and 1000 coins, and opens
        // the profile window.
        Assert.Matches("PL_Name \"Guest Player \\d+\"", screen);
        Assert.Contains("PL_Money \"1000\"", screen);
        Assert.Contains("profileSettingInterface", screen);

        // An empty name disables the continue button, and clicking it only reports that it can't
        // be tapped.
        Assert.Contains("ContinueSettingProfile [button, can't tap]", game.Type("type name_IF ", "show"));
        Assert.Contains("can't be tapped", game.Type("click ContinueSettingProfile"));

        game.Type("type name_IF Alice", "click SelectAvatar_2", "pick countryDropDown 2", "click ContinueSettingProfile");
        Assert.DoesNotContain("profileSettingInterface", game.Screen());

        game = game.Restart();
        screen = game.Screen();
        Assert.DoesNotContain("profileSettingInterface", screen);
        Assert.Contains("PL_Name \"Alice\"", screen);
        // Country index 2 in the drop-down must come back as India after the restart.
        Assert.Contains("countryName \"India\"", screen);
        Assert.Equal("Avatar_2", game.Find<UnityEngine.UI.Image>("HUD_Image").sprite.name);

        Assert.Contains("name_IF input \"Alice\"", game.Type("click OpenProfileWindow", "show"));
    }

    [Fact]
    public void Daily_bonus_comes_once_a_day()
    {
        Game game = new Game();
        Assert.Contains("dailyBonusUI", game.Screen());
        string screen = game.Type("click ContinueSettingProfile", "click HideDailyBonusWindow", "show");
        Assert.DoesNotContain("dailyBonusUI", screen);
        // Collecting the daily bonus takes the starting 1000 coins to 1600.
        Assert.Contains("PL_Money \"1600\"", screen);

        // A restart on the same day must neither show the bonus again nor pay it a second time.
        screen = game.Restart().Screen();
        Assert.DoesNotContain("dailyBonusUI", screen);
        Assert.Contains("PL_Money \"1600\"", screen);
    }

    [Fact]
    public void Prize_wheel_spins_stops_and_gives_the_coins_of_its_angle()
    {
        Game game = new Game();
        game.Type("click ShowSpinnerInterface_True", "click RotateSpinner", "wait 2");
        Transform wheel = game.Find<Transform>("spinnerRotator");
        // The angle taken two seconds into the spin must differ one second later, which shows the
        // wheel is still turning.
        float angle = wheel.localEulerAngles.z;
        game.Type("wait 1");
        Assert.NotEqual(angle, wheel.localEulerAngles.z);
        game.Type("press Escape", "click ShowSpinnerInterface_True");

        // The wheel can take long to settle, so the engine is stepped for up to 120 seconds until
        // the reward window shows.
        game.Until(() => game.Menu.rewardWindow.activeSelf, 120);
        float stop = game.Menu.spinnerOutput;
        int coins = int.Parse(Regex.Match(game.Screen(), "You have won (\\d+) coins").Groups[1].Value);
        int[] rewards = { 100, 700, 500, 300, 200, 100, 600, 800, 400, 200, 1000, 100, 900, 500, 600, 400 };
        int[] starts = { 12, 34, 58, 80, 103, 124, 147, 170, 192, 215, 237, 260, 282, 305, 327, 349 };
        // Each entry of starts opens the next reward sector; FindIndex takes the first start above
        // the stop angle, and a stop of 349 or more gives -1, which wraps to the first sector. For
        // example a stop at 40 first falls below 58 at index 2, so 500 coins.
        int dial = System.Array.FindIndex(starts, s => stop < s);
        Assert.Equal(rewards[dial < 0 ? 0 : dial], coins);

        Assert.Contains("PL_Money \"" + (1000 + coins) + "\"", game.Type("click CollectReward", "show"));
        Assert.DoesNotContain("spinnerUI", game.Type("press Escape", "show"));
        // After one collected spin the wheel is unavailable, and a restart on the same prefs must
        // keep it so without opening the reward window.
        Assert.Contains("spinnerUnavailableUI", game.Type("click ShowSpinnerInterface_True", "show"));
        string screen = game.Restart().Type("click ShowSpinnerInterface_True", "wait 1", "show");
        Assert.Contains("spinnerUnavailableUI", screen);
        Assert.DoesNotContain("rewardWindow", screen);
    }

    [Fact]
    public void Settings_sound_music_rules_and_link()
    {
        Game game = new Game();
        Assert.Contains("ToggleSound [button]", game.Type("click ShowOptions_True", "show"));
        game.Type("click ToggleSound", "click Togglemusic");
        // isSoundOn is static, so it is read on the class rather than on the menu instance.
        Assert.False(Main_Menu_Manager.isSoundOn);
        Assert.Equal("soundOff", game.Find<UnityEngine.UI.Image>("ToggleSound").sprite.name);
        Assert.False(game.Menu.music.activeSelf);
        Assert.Contains("rulesScroll", game.Type("click ShowRules_True", "show"));
        Assert.Contains("play.google.com/store/apps/dev", game.Type("click openlink"));
        Assert.DoesNotContain("optionsScreen", game.Type("press Escape", "show"));

        game.Type("click StartLocalMP", "click DoneChoosing", "wait 0.5");
        // The sound setting reaches the board: pieces of a game started with sound off have muted
        // audio sources, and toggling sound back on unmutes them within a tenth of a second.
        Assert.True(game.Find<AudioSource>("Blue/Piece_1").mute);
        game.Menu.ToggleSound();
        game.Type("wait 0.1");
        Assert.False(game.Find<AudioSource>("Blue/Piece_1").mute);
    }

    [Fact]
    public void Shop_window_closes_with_escape_through_ads_and_billing()
    {
        Game game = new Game();
        Assert.Contains("IAP_UI", game.Type("click ShowIAPWindow_True", "show"));
        Assert.DoesNotContain("IAP_UI", game.Type("press Escape", "show"));
        // Closing the shop must reach both the ads and the purchase handlers, and the log file is
        // where those calls are seen.
        Assert.Contains("Unity_Ads_Manager.setZeroScore", game.Log());
        Assert.Contains("In_App_Purchase_Manager.RemoveMessage", game.Log());
    }

    [Fact]
    public void Back_key_on_every_offline_stage()
    {
        Game game = new Game();
        game.Type("click OpenProfileWindow", "press Escape");
        Assert.DoesNotContain("profileSettingInterface", game.Screen());
        game.Type("click ShowSpinnerInterface_True", "press Escape");
        Assert.DoesNotContain("spinnerUI", game.Screen());
        game.Type("click StartLocalMP", "press Escape");
        Assert.Contains("localQuittingScreen", game.Screen());
        // Confirming leaves the local game for the menu, and a computer game then opens its own
        // quit screen.
        game.Type("click yesyes", "click StartComputer", "press Escape");
        Assert.Contains("ComputerQuittingScreen", game.Screen());
        game.Type("click yes");
        // Confirming the computer quit only returns to the main menu; a further Escape from the
        // main menu is what asks the engine to quit.
        Assert.False(Engine.QuitRequested);
        game.Type("press Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void HUD_shows_the_saved_values()
    {
        Game game = new Game();
        game.Type("click ContinueSettingProfile");
        // These values are set in this process after the profile is saved, and the restart on the
        // same prefs file must show each of them in the HUD.
        PlayerPrefs.SetInt("PL_Wins", 3);
        PlayerPrefs.SetInt("PL_Loss", 2);
        PlayerPrefs.SetInt("PL_Money", 4321);
        string screen = game.Restart().Screen();
        Assert.Contains("PL_Wins \"3\"", screen);
        Assert.Contains("PL_Loss \"2\"", screen);
        Assert.Contains("PL_Money \"4321\"", screen);
        Assert.Contains("PL_Name \"Guest Player", screen);
    }
}
