/*
 * Drives the local multiplayer mode through an in-process Game, with typed clicks and key holds
 * fixing each dice throw, and checks turns, moves, cuts, timers, wins and leaving against piece
 * squares, the turn text on screen and saved prefs. Each test builds a new Game on its own
 * temporary prefs file. Most tests share one setup that passes the profile and daily bonus windows
 * and starts a two-player game named Ann and Bob, so Ann plays Blue and Bob plays Green.
 */
using UnityEngine;
using Xunit;

public class LocalGameTests
{
    /// <summary>
    /// Passes the first-start profile and daily bonus windows, starts a local game, names the two
    /// players and waits briefly so the board is live when the game is returned.
    /// </summary>
    static Game TwoPlayers()
    {
        Game game = new Game();
        game.Type("click ContinueSettingProfile", "click HideDailyBonusWindow", "click StartLocalMP",
            "type name_2_1 Ann", "type name_2_2 Bob", "click DoneChoosing", "wait 0.2");
        return game;
    }

    [Fact]
    public void Local_game_for_two_plays_to_a_win_and_the_next_game_starts_clean()
    {
        Game game = TwoPlayers();
        Assert.Contains("turnTXT \"Ann's turn.\"", game.Screen());

        // A six brings Piece_1 out of the yard onto square 0 and gives Ann another turn; the three
        // that follows takes it to square 3 and passes the turn to Bob.
        game.Throw("Blue", 6);
        game.Move("Blue/Piece_1");
        Assert.Equal(0, game.Square("Blue/Piece_1"));
        Assert.Contains("turnTXT \"Ann's turn", game.Screen());

        game.Throw("Blue", 3);
        game.Move("Blue/Piece_1");
        Assert.Equal(3, game.Square("Blue/Piece_1"));
        Assert.Contains("turnTXT \"Bob's turn.\"", game.Screen());

        // Green has no piece out, so a throw of 2 can't move anything and the turn returns to Blue
        // before Win sets up the board.
        game.Throw("Green", 2);
        Win(game, "Blue");
        Assert.Contains("winningUI", game.Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("PL_Wins"));

        // The end screen leaves the game; the next game starts clean, and a win in the other mode shows its own end screen
        Assert.DoesNotContain("localMultiplayerInterface", game.Type("click MainMenuForOurPlayer", "show"));
        Assert.Equal(Main_Menu_Manager.typeOfStages.mainMenu, game.Menu.currentStage);
        string screen = game.Type("click StartLocalMP", "wait 0.5", "show");
        Assert.DoesNotContain("winningUI", screen);
        // No dice may be tappable while the colour choice is still open after coming back from a
        // finished game.
        Assert.DoesNotMatch("Dice_\\w+ \\[button\\]", screen);
        game.Type("click DoneChoosing", "wait 0.2");
        Assert.DoesNotContain("winningUI", game.Screen());
        // Every Blue piece must be back in the yard at -1, not left where the previous win put it.
        Assert.All(new[] { "Piece_1", "Piece_2", "Piece_3", "Piece_4" }, piece => Assert.Equal(-1, game.Square("Blue/" + piece)));
        Assert.Contains("turnTXT \"Ann's turn.\"", game.Screen());
        Win(game, "Blue");
        Assert.Equal(2, PlayerPrefs.GetInt("PL_Wins"));

        // Each win raises PL_Wins by one; the third win comes in the game against the computer and
        // must show the same end screen.
        game.Type("click ReplayForOurPlayer");
        Assert.Equal(Main_Menu_Manager.typeOfStages.mainMenu, game.Menu.currentStage);
        game.Type("click StartComputer", "click ChooseColorAgainstCPU_Red", "wait 0.2");
        Win(game, "Red");
        Assert.Contains("winningUI", game.Screen());
        Assert.Equal(3, PlayerPrefs.GetInt("PL_Wins"));
    }

    // Three pieces home and the fourth six short of it: a throw of 6 wins.
    static void Win(Game game, string colour)
    {
        // Square 56 counts as home, so three pieces are placed there directly and Piece_1 at 50
        // needs exactly 6 (50 + 6 = 56).
        foreach (string piece in new[] { "Piece_2", "Piece_3", "Piece_4" })
        {
            game.Find<Piece_Script_Offline>(colour + "/" + piece).myWorldPos = 56;
        }
        game.Find<Piece_Script_Offline>(colour + "/Piece_1").myWorldPos = 50;
        game.Throw(colour, 6);
        game.Move(colour + "/Piece_1");
        // The move animates over several frames, so the engine is stepped until the piece reports
        // cleared rather than waiting a fixed time.
        game.Until(() => game.Find<Piece_Script_Offline>(colour + "/Piece_1").myStatus == Piece_Script_Offline.typeOfStatus.cleared);
        game.Type("wait 0.5");
    }

    [Fact]
    public void Turns_go_round_the_taken_colours_in_every_option()
    {
        Turns(new[] { "click ChooseOption1_2P_False" }, "Red", "Yellow", "Red");
        Turns(new[] { "click Choose_3P", "click ChooseColor_1", "click ChooseColor_7", "click ChooseColor_8" }, "Red", "Blue", "Yellow", "Red");
        Turns(new[] { "click Choose_4P" }, "Red", "Blue", "Green", "Yellow", "Red");
    }

    /// <summary>
    /// Runs one setup choice and checks the order of turns: currentTurn is 1-based, so 1 maps to
    /// Red and 4 to Yellow.
    /// </summary>
    static void Turns(string[] choice, params string[] colours)
    {
        Game game = new Game();
        game.Type("click ContinueSettingProfile", "click HideDailyBonusWindow", "click StartLocalMP");
        game.Type(choice);
        game.Type("click DoneChoosing", "wait 0.2");
        Turn_Manger_Offline tmo = game.Find<Turn_Manger_Offline>("localMultiplayerInterface/Game_Manager_Offline");
        foreach (string colour in colours)
        {
            Assert.Equal(colour, new[] { "Red", "Blue", "Green", "Yellow" }[tmo.currentTurn - 1]);
            // A throw of 1 with every piece in the yard can't move, so it ends the turn and moves
            // on to the next colour in the list.
            game.Throw(colour, 1);
        }
    }

    [Fact]
    public void Escape_asks_before_leaving_the_local_game()
    {
        Game game = TwoPlayers();
        Assert.Contains("localQuittingScreen", game.Type("press Escape", "show"));
        string screen = game.Type("click nono", "show");
        Assert.DoesNotContain("localQuittingScreen", screen);
        // Cancelling keeps the game open with the board still shown.
        Assert.Contains("Blue", screen);
        game.Throw("Blue", 6);
        // Leaving during the five-second wait after a throw checks that the next game does not
        // inherit the half-finished turn.
        game.Type("wait 5", "press Escape", "click yesyes");
        Assert.DoesNotContain("localMultiplayerInterface", game.Screen());
        Assert.Equal(Main_Menu_Manager.typeOfStages.mainMenu, game.Menu.currentStage);

        // Left in the middle of a turn, the next game starts with a fresh turn and timer
        Assert.Contains("turnTXT \"Ann's turn.\"", game.Type("click StartLocalMP", "click DoneChoosing", "wait 0.2", "show"));
        game.Type("wait 5", "press Escape", "click yesyes");
        // A fresh turn timer shows 59, so the countdown of the abandoned game must not carry over.
        Assert.Contains("timerText \"59\"", game.Type("click StartLocalMP", "click ChooseOption1_2P_False", "click DoneChoosing", "wait 0.2", "show"));
    }

    [Fact]
    public void A_piece_leaves_the_yard_only_on_a_six()
    {
        Game game = TwoPlayers();
        game.Throw("Blue", 5);
        // Only a six lets a piece leave the yard, so after a 5 the piece refuses the tap, stays at
        // -1 and the turn goes to Bob.
        Assert.Contains("can't be tapped", game.Type("click Blue/Piece_1"));
        Assert.Equal(-1, game.Square("Blue/Piece_1"));
        Assert.Contains("turnTXT \"Bob's turn.\"", game.Screen());
    }

    [Fact]
    public void No_move_past_home()
    {
        Game game = TwoPlayers();
        // From 53, a throw of 4 would reach 57, past home at 56, so the move is refused; a later 3
        // lands exactly on 56.
        game.Find<Piece_Script_Offline>("Blue/Piece_1").myWorldPos = 53;
        game.Throw("Blue", 4);
        Assert.Contains("can't be tapped", game.Type("click Blue/Piece_1"));
        Assert.Contains("turnTXT \"Bob's turn.\"", game.Screen());

        // Green's throw of 1 moves nothing and hands the turn back to Blue.
        game.Throw("Green", 1);
        game.Throw("Blue", 3);
        game.Move("Blue/Piece_1");
        Assert.Equal(56, game.Square("Blue/Piece_1"));
    }

    // Blue stands on its square 17, ring square 30; green's square 4 is the same ring square and isn't safe.
    [Fact]
    public void Landing_on_an_enemy_cuts_it_on_an_unsafe_square_only()
    {
        Game game = TwoPlayers();
        // Throws of 6, 6, 6, 5 put Blue at 0, 6, 12 and then 17; the sixes keep the turn with Ann.
        foreach (int n in new[] { 6, 6, 6, 5 })
        {
            game.Throw("Blue", n);
            game.Move("Blue/Piece_1");
        }
        Assert.Equal(17, game.Square("Blue/Piece_1"));
        game.Throw("Green", 6);
        game.Move("Green/Piece_1");
        // Green comes out on a six and then moves 4; landing there sends Blue back to -1, and the
        // cut gives Bob another turn.
        game.Throw("Green", 4);
        game.Move("Green/Piece_1");
        Assert.Equal(-1, game.Square("Blue/Piece_1"));
        Assert.Contains("turnTXT \"Bob's turn", game.Screen());

        // Blue on its square 21, ring square 34, which is green's safe square 8
        game = TwoPlayers();
        // Blue goes 0, 6, 12, 18, 21 and Green goes 0, 6, 8; both pieces stay where they are and
        // the turn goes back to Ann.
        foreach (int n in new[] { 6, 6, 6, 6, 3 })
        {
            game.Throw("Blue", n);
            game.Move("Blue/Piece_1");
        }
        foreach (int n in new[] { 6, 6, 2 })
        {
            game.Throw("Green", n);
            game.Move("Green/Piece_1");
        }
        Assert.Equal(8, game.Square("Green/Piece_1"));
        Assert.Equal(21, game.Square("Blue/Piece_1"));
        Assert.Contains("turnTXT \"Ann's turn.\"", game.Screen());
    }

    [Fact]
    public void The_timer_ends_an_idle_turn()
    {
        Game game = TwoPlayers();
        // After 59 seconds the turn is still Ann's and after 61 it is Bob's, so the timer ends an
        // idle turn between those two points.
        game.Type("wait 59");
        Assert.Contains("turnTXT \"Ann's turn.\"", game.Screen());
        game.Type("wait 2");
        Assert.Contains("turnTXT \"Bob's turn.\"", game.Screen());
    }
}
