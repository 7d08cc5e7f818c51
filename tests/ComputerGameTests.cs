using Xunit;

public class ComputerGameTests
{
    // Red stands on ring square 43; the computer's yellow opens on square 39 and throws 4.
    [Fact]
    public void The_computer_takes_its_turns_and_cuts_your_piece()
    {
        Game game = new Game();
        game.Type("click ContinueSettingProfile", "click HideDailyBonusWindow", "click StartComputer", "click ChooseColorAgainstCPU_Red", "wait 0.2");
        Assert.Contains("yellowName \"Computer\"", game.Screen());
        // One six opens Red/Piece_1 on square 0, seven more take it to 42, and the 1 below takes
        // it to 43.
        foreach (int n in new[] { 6, 6, 6, 6, 6, 6, 6, 6 })
        {
            game.Throw("Red", n);
            game.Move("Red/Piece_1");
        }
        game.Throw("Red", 1);
        game.Type("release Alpha4", "hold Alpha6", "click Red/Piece_1");
        // Yellow's square 4 is ring square (39 + 4) % 52 = 43, so its opening 4 lands on red.
        Assert.Equal(43, game.Square("Red/Piece_1"));

        game.Until(() => game.Square("Yellow/Piece_1") == 0);
        game.Type("release Alpha6", "hold Alpha4");
        // -1 is the yard: red's piece has been cut.
        game.Until(() => game.Square("Red/Piece_1") == -1);
        Assert.Equal(4, game.Square("Yellow/Piece_1"));

        Assert.Contains("ComputerQuittingScreen", game.Type("press Escape", "show"));
        Assert.DoesNotContain("ComputerQuittingScreen", game.Type("click No", "show"));
        Assert.DoesNotContain("computerInterface", game.Type("press Escape", "click yes", "show"));

        // The computer plays red and throws first; left while it throws, it throws first in the next such game too
        game.Type("release Alpha4", "hold Alpha6", "click StartComputer", "click ChooseColorAgainstCPU_Yellow", "wait 0.2", "press Escape", "click yes");
        game.Type("click StartComputer", "click ChooseColorAgainstCPU_Yellow");
        game.Until(() => game.Square("Red/Piece_1") == 0);
    }

    // Yellow on squares 2 and 10; red on ring square 45, where yellow's 2 + 4 lands, then on 46, where its 6 + 1 lands.
    [Fact]
    public void The_computer_cuts_first_else_opens_on_a_six_else_moves_the_furthest()
    {
        Game game = new Game();
        game.Type("click ContinueSettingProfile", "click HideDailyBonusWindow", "click StartComputer", "click ChooseColorAgainstCPU_Red", "wait 0.2");
        // Positions are set directly to skip the moves that would lead there.
        game.Find<Piece_Script_Offline>("Yellow/Piece_1").myWorldPos = 2;
        game.Find<Piece_Script_Offline>("Yellow/Piece_2").myWorldPos = 10;
        game.Type("hold Alpha4");
        game.Throw("Red", 1);
        game.Find<Piece_Script_Offline>("Red/Piece_1").myWorldPos = 45;
        // Yellow's 2 + 4 = 6 is ring square (39 + 6) % 52 = 45, where red stands, so it cuts
        // rather than moving the piece on 10.
        game.Until(() => game.Square("Yellow/Piece_1") == 6);
        Assert.Equal(10, game.Square("Yellow/Piece_2"));

        game.Type("wait 3");
        game.Throw("Red", 1);
        game.Type("release Alpha4", "hold Alpha6", "click Red/Piece_1");
        game.Until(() => game.Square("Yellow/Piece_3") == 0);
        game.Type("release Alpha6", "hold Alpha1");
        game.Until(() => game.Square("Yellow/Piece_2") == 11);
        // Yellow on 7 is ring square (39 + 7) % 52 = 46, where red stood after its 1, so red is
        // back in the yard.
        Assert.Equal(7, game.Square("Yellow/Piece_1"));
        Assert.Equal(-1, game.Square("Red/Piece_1"));
        Assert.Equal(0, game.Square("Yellow/Piece_3"));

        // Yellow on squares 47 and 49, red on ring square 38: yellow's 47 + 4 is its first home square, not ring square 38
        game.Type("wait 3");
        game.Find<Piece_Script_Offline>("Yellow/Piece_1").myWorldPos = 47;
        game.Find<Piece_Script_Offline>("Yellow/Piece_2").myWorldPos = 49;
        game.Throw("Red", 1);
        game.Find<Piece_Script_Offline>("Red/Piece_1").myWorldPos = 38;
        game.Type("hold Alpha4");
        // 47 + 4 = 51 is yellow's first home square; only a walk on the ring would reach (39 + 51)
        // % 52 = 38. With no cut on offer, the furthest piece, on 49, moves to 53.
        game.Until(() => game.Square("Yellow/Piece_2") == 53);
        Assert.Equal(47, game.Square("Yellow/Piece_1"));
    }
}
