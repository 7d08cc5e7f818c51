/*
 * Plays online matches end to end, each test starting a server and one client process per player
 * and reading their printed screens and saved prefs. Helpers bring a client to the lobby or a
 * private lobby, join a room and pick a colour, then throw and move Piece_1, always waiting on
 * screen text rather than fixed times, except for the pause after Join. Two-player tests share a
 * setup in which Alice takes red and Bob blue, and every process is killed when the Processes
 * object is disposed.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// Each test starts the Photon server stand-in and the game clients as processes, as users start them.
public class OnlineTests
{
    /// <summary>
    /// Names the player, connects and waits until the lobby's Join2Players shows; a positive bet is
    /// then chosen.
    /// </summary>
    static Client InLobby(Processes processes, string name, int bet = 0)
    {
        Client c = processes.Client(name);
        c.Type("type name_IF " + name, "click ContinueSettingProfile", "click Connect");
        c.ShowUntil("Join2Players");
        if (bet > 0) c.Type("click SelectBettingAmt_" + bet);
        return c;
    }

    // Joins a random room of that kind and picks the colour once the colour window shows.
    static void Join(Client c, string join, string color)
    {
        c.Type("click " + join);
        Pick(c, color);
        // The pause lets the colour choice reach the room before the next client joins and picks.
        System.Threading.Thread.Sleep(2000);
    }

    static void Pick(Client c, string color)
    {
        c.ShowUntil("UI_ChooseColorForOurPlayer_" + color + " [button]");
        c.Type("click UI_ChooseColorForOurPlayer_" + color);
    }

    static Client InPrivateLobby(Processes processes, string name, string choice)
    {
        Client c = processes.Client(name);
        c.Type("type name_IF " + name, "pick countryDropDown 2", "click ContinueSettingProfile", "click PlayPrivateMatch");
        c.ShowUntil(choice + " [button]");
        c.Type("click " + choice);
        return c;
    }

    static void Throw(Client c, string color, int n)
    {
        // The hold makes the throw come out as n, and the 1.5 second wait covers the roll before
        // the key is released.
        c.ShowUntil("Dice_" + color + " [button]");
        c.Type("hold Alpha" + n, "click Dice_" + color, "wait 1.5", "release Alpha" + n);
    }

    // A throw of n, then Piece_1 moved to that square.
    static void Play(Client c, string color, int n, int square)
    {
        Throw(c, color, n);
        c.ShowUntil("Piece_1 [button]");
        c.Type("click " + color + "/Piece_1");
        // The move counts as done only once the client shows Piece_1 on the given square.
        c.ShowUntil("Piece_1 [button, can't tap] square " + square + " abs");
        c.Type("wait 2");
    }

    [Fact]
    public void Lobby_counts_players_takes_bets_and_disconnects()
    {
        using Processes processes = new Processes();
        InLobby(processes, "Bob");
        Client alice = InLobby(processes, "Alice");
        alice.Type("wait 5");
        // Both clients are counted once the lobby shows two players online.
        alice.ShowUntil("Players Online: 2");

        // A 5000 bet with 1000 coins leaves the betting window open and the coins unchanged; a 500
        // bet closes it and takes 500 off.
        alice.Type("click SelectBettingAmt_5000");
        Assert.Contains("SelectBettingAmt_5000", alice.ShowUntil("bettingUI"));
        Assert.Equal(1000, alice.Pref("PL_Money"));
        alice.Type("click SelectBettingAmt_500");
        alice.ShowUntil("bettingUI", false);
        Assert.Equal(500, alice.Pref("PL_Money"));

        alice.Type("press Escape");
        alice.ShowUntil("LobbyInterface", false);
    }

    // Alice makes the room and takes red, Bob joins it and can't take red; the game starts with red's turn.
    static (Client, Client) TwoPlayerMatch(Processes processes)
    {
        Client alice = InLobby(processes, "Alice", 100);
        Client bob = InLobby(processes, "Bob", 100);
        Join(alice, "Join2Players", "Red");
        bob.Type("click Join2Players");
        // Red is already taken by Alice, so Bob's red button is shown disabled once blue is
        // offered.
        Assert.Contains("UI_ChooseColorForOurPlayer_Red [button, can't tap]", bob.ShowUntil("UI_ChooseColorForOurPlayer_Blue [button]"));
        bob.Type("click UI_ChooseColorForOurPlayer_Blue");
        alice.ShowUntil("Waiting for Red to roll dice.");
        bob.ShowUntil("Waiting for Red to roll dice.");
        // The log is found by changing the prefs file's extension, matching the name.log path each
        // client process is given.
        Assert.DoesNotContain("NullReferenceException", File.ReadAllText(Path.ChangeExtension(bob.PrefsFile, ".log")));
        return (alice, bob);
    }

    [Fact]
    public void Two_player_match_turns_moves_cuts_and_the_leaver_loses()
    {
        using Processes processes = new Processes();
        (Client alice, Client bob) = TwoPlayerMatch(processes);
        // Red plays 6, 6, 6, 3 to squares 0, 6, 12 and 15; the sixes keep the turn with Alice and
        // the 3 passes it to Bob.
        Play(alice, "Red", 6, 0);
        bob.ShowUntil("Red\n    Piece_1 [button, can't tap] square -1 abs 0 ");

        Play(alice, "Red", 6, 6);
        Play(alice, "Red", 6, 12);
        Play(alice, "Red", 3, 15);
        bob.ShowUntil("Waiting for Blue to roll dice.");
        alice.ShowUntil("Waiting for Blue to roll dice.");
        Play(bob, "Blue", 6, 0);
        Play(bob, "Blue", 2, 2);
        // Bob's moves cut red, so Alice sees Red's piece shown with abs -1, and the cut gives Bob
        // another throw.
        alice.ShowUntil("Red\n    Piece_1 [button, can't tap] square -1 abs -1 ");
        bob.ShowUntil("Dice_Blue [button]");
        Play(bob, "Blue", 1, 3);
        alice.ShowUntil("Waiting for Red to roll dice.");
        bob.ShowUntil("Waiting for Red to roll dice.");

        // A player who quits mid-match loses; with a bet of 100 Alice ends on 1100 coins and one
        // win.
        bob.Quit();
        Assert.Contains("Congratulations!", alice.ShowUntil("Text_Greeting"));
        Assert.Equal(1100, alice.Pref("PL_Money"));
        Assert.Equal(1, alice.Pref("PL_Wins"));
    }

    [Fact]
    public void Four_player_match_starts_and_passes_the_turn()
    {
        using Processes processes = new Processes();
        string[] colors = { "Red", "Blue", "Green", "Yellow" };
        Client[] clients = new Client[4];
        for (int i = 0; i < 4; i++)
        {
            // Clients join one at a time so each picks its colour in the order red, blue, green,
            // yellow.
            clients[i] = InLobby(processes, "Player" + i, 100);
            Join(clients[i], "Join4Players", colors[i]);
        }
        foreach (Client c in clients) c.ShowUntil("Waiting for Red to roll dice.");
        clients[0].ShowUntil("yellowName \"Player3\"");
        Throw(clients[0], "Red", 1);
        foreach (Client c in clients) c.ShowUntil("Waiting for Blue to roll dice.");

        // One leaver makes nobody the winner: the turn passes over its colour; the last one left wins.
        clients[1].Quit();
        foreach (Client c in new[] { clients[0], clients[2], clients[3] })
            Assert.DoesNotContain("Congratulations!", c.ShowUntil("Waiting for Green to roll dice."));
        Assert.Equal(0, clients[0].Pref("PL_Wins"));
        clients[2].Quit();
        clients[3].Quit();
        Assert.Contains("Congratulations!", clients[0].ShowUntil("Text_Greeting"));
    }

    [Fact]
    public void Private_match_joins_the_friend_by_password()
    {
        using Processes processes = new Processes();
        Client alice = InPrivateLobby(processes, "Alice", "CreatePrivateMatch");
        // The password is read from the creator's screen as six capital letters and two digits and
        // typed into the friend's join box.
        string password = Regex.Match(alice.ShowUntil("privatePasswordText"), "privatePasswordText \"([A-Z]{6}[0-9]{2})\"").Groups[1].Value;
        alice.Type("click CreateMMAfterPass");
        alice.ShowUntil("We joined room: " + password);
        Pick(alice, "Red");

        Client bob = InPrivateLobby(processes, "Bob", "JoinPrivateMatch");
        bob.Type("type passInput " + password, "click JoinMMAfterPass");
        bob.ShowUntil("We joined room: " + password);
        Pick(bob, "Blue");
        // Alice sees Bob's name and his chosen country in the blue seat.
        Assert.Contains("blueName \"Bob\"", alice.ShowUntil("blueCountryText \"India\""));
    }

    [Fact]
    public void Emoji_shows_on_every_client_at_the_senders_spot()
    {
        using Processes processes = new Processes();
        (Client alice, Client bob) = TwoPlayerMatch(processes);
        alice.Type("click ShowEmojiiUI_True", "click ShowEmojiiForOurPlayer_2");
        // Both clients must show emoji 2 at the same position on the sender's spot.
        alice.ShowUntil("\"emoji 2\" at (122.8, 0)");
        bob.ShowUntil("\"emoji 2\" at (122.8, 0)");
    }

    [Fact]
    public void Leaving_the_online_game()
    {
        using Processes processes = new Processes();
        (Client alice, Client bob) = TwoPlayerMatch(processes);
        alice.Type("press Escape");
        // Cancelling first checks that the quit screen closes and the match goes on; the second
        // Escape then confirms the loss.
        alice.ShowUntil("CancelOnlineQuit [button]");
        alice.Type("click CancelOnlineQuit");
        alice.ShowUntil("onlineQuittingScreen", false);
        alice.Type("press Escape", "click MakeOurPlayerLose");
        alice.ShowUntil("mainGameInterface", false);
        Assert.Equal(1, alice.Pref("PL_Loss"));

        bob.ShowUntil("Congratulations!");
        Assert.Equal(1, bob.Pref("PL_Wins"));
        bob.Type("click ReplayForOurPlayer");
        bob.ShowUntil("mainGameInterface", false);
        // Replay on the end screen takes the winner out of the game and back to the lobby.
        bob.ShowUntil("Join2Players [button]");
    }
}
