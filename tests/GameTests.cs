/*
 * Plays the example game through Game.Start and Game.Run as a player would, then checks the
 * printed screen line and looks into the Tower's children and their materials. Helpers read the
 * next piece's side from the line's "next:" part and press that side or the other, by key or by
 * tap. The engine's state is static and shared, so the tests run one at a time and each one begins
 * with a fresh start.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test plays from the start, as a player does, with the example's own commands.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each test starts from a freshly loaded logo
    /// scene; line keeps the latest screen.
    /// </summary>
    string line = Game.Start();

    /// <summary>
    /// Runs the commands in order and returns the screen line after the last one.
    /// </summary>
    string Do(params string[] commands)
    {
        foreach (var command in commands) line = Game.Run(command);
        return line;
    }

    /// <summary>
    /// Reads the first letter after "next: ", which only the game scene prints, as the side of the
    /// next unbonded piece.
    /// </summary>
    string Next => line.Split("next: ")[1][..1];
    /// <summary>
    /// The prefix "tap " turns the key command into a touch, as in "tap " + "left".
    /// </summary>
    string Bond(string how = "") => Do(how + (Next == "L" ? "left" : "right"));
    string Miss(string how = "") => Do(how + (Next == "L" ? "right" : "left"));
    static Transform Piece(int i) => Game.Tower.transform.GetChild(i);
    /// <summary>
    /// The materials of one part inside a piece's pair, its child 1, as a copied array.
    /// </summary>
    static Material[] Part(int piece, int part) => Piece(piece).GetChild(1).GetChild(part).GetComponent<Renderer>().materials;
    /// <summary>
    /// Reads the alpha printed after the quoted text, so "\"Tap to start\" 0.50" gives 0.5.
    /// </summary>
    float Alpha(string text) => float.Parse(Regex.Match(line, $"\"{text}\" (\\S+)").Groups[1].Value, CultureInfo.InvariantCulture);

    [Fact]
    public void LogoFadesInAndLoadsTheGameWhenFullyShown()
    {
        // This is the line printed right after Start, before any frame has run.
        Assert.Equal("scene 0 | Logo 0.00 | heard:", line);
        Assert.Equal("scene 0 | Logo 0.50 | heard:", Do("wait 1"));
        Assert.StartsWith("scene 0 | Logo 0.95", Do("wait 0.9"));
        // One second plus 0.9 plus 0.1 makes two seconds, when the logo's clip event sends
        // ChangeScene.
        Assert.StartsWith("scene 1 | mainCam", Do("wait 0.1"));
        // BuildGame makes no SoundController, so exactly one found here means the logo scene's one
        // was kept through the load.
        var sound = Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundController>());
        Assert.NotNull(sound.GetComponent<AudioSource>());
    }

    [Fact]
    public void TitlePlaysThenTapToStartBlinksUntilATap()
    {
        // Scene 1 loaded at 2.0 s, so this is 0.1 s into the game scene.
        Assert.Contains("Title: TitleAnimation | heard: titleSound", Do("wait 2.1"));
        Assert.Contains("Title: TitleAnimation, Logo: LogoStart", Do("wait 1"));
        // Forty samples, one every 0.1 s, cover four seconds of blinking.
        var alphas = Enumerable.Range(0, 40).Select(_ => Do("wait 0.1")).Select(_ => Alpha("Tap to start")).ToList();
        Assert.InRange(alphas.Max(), 0.99f, 1);
        // After the first time it is fully shown, the text never fades below roughly 0.3.
        Assert.InRange(alphas.SkipWhile(a => a < 0.99f).Min(), 0.3f, 0.33f);
        Assert.Contains("Title: titleEnd, Logo: LogoEnd | heard: titleSound", Bond("tap "));
        Do("wait 1");
        Assert.True(Alpha("Tap to start") <= 0);

        // Logo and Title may be left unassigned: a tap still starts the game.
        line = Game.Start();
        Do("wait 2");
        var effect = Assert.Single(UnityEngine.Object.FindObjectsOfType<basicUIEffect>());
        (effect.Logo, effect.Title) = (null, null);
        Do("wait 1.1");
        Assert.Contains("Title: TitleAnimation, Logo: LogoStart | heard: titleSound", Bond("tap "));
        Do("wait 1");
        Assert.True(Alpha("Tap to start") <= 0);
    }

    [Fact]
    public void TheNextPiecesSideBondsIt()
    {
        Do("wait 2.1");
        Assert.Contains("\"Bonds:1\" 1.00 | Title: TitleAnimation | heard: correctSound", Bond());
        Assert.False(Piece(0).GetChild(0).gameObject.activeSelf);
        Assert.True(Piece(0).GetChild(1).gameObject.activeSelf);
        Assert.Contains("\"Bonds:2\"", Bond());
        Assert.True(Part(1, 0)[0].GetFloat("_SaturationAdd") > Part(0, 0)[0].GetFloat("_SaturationAdd"));
        // A fresh game has 25 Tower children (checked below); after two bonds there are 27.
        Assert.Equal(27, Game.Tower.transform.childCount);
    }

    [Fact]
    public void APauseShakesTheUnbondedPiecesAfterHalfASecondAndEndsTheGameAfterOne()
    {
        // The positions of pieces 1 to 24, to see whether any of them were shaken.
        List<Vector3> Positions() => Enumerable.Range(1, 24).Select(i => Piece(i).position).ToList();
        Do("wait 2.1");
        var still = Positions();
        // Before the first bond, four seconds of waiting neither breaks nor shakes the tower.
        Assert.DoesNotContain("brokeSound", Do("wait 4"));
        Assert.Equal(still, Positions());
        Bond();
        still = Positions();
        // At 0.45 s after a bond nothing has moved yet; by 0.55 s the pieces shake, and by 1.05 s
        // the break is heard.
        Do("wait 0.45");
        Assert.Equal(still, Positions());
        Assert.DoesNotContain("brokeSound", Do("wait 0.1"));
        Assert.NotEqual(still, Positions());
        Assert.Contains("heard: brokeSound", Do("wait 0.5"));
    }

    [Fact]
    public void TheWrongSideBreaksTheTowerAndShowsTheRestartScreen()
    {
        Do("wait 2.1");
        Bond();
        Bond();
        Assert.Contains("heard: brokeSound", Miss());
        // After the break, pieces 2 to 26 have been given a Rigidbody.
        Assert.All(Enumerable.Range(2, 25), i => Assert.NotNull(Piece(i).GetComponent<Rigidbody>()));
        Do("wait 0.1");
        // The last argument is precision: 0.1 is compared to three decimal places.
        Assert.Equal(0.1f, Part(0, 3)[1].GetFloat("_SaturationAdd"), 3);
        Assert.Contains("scene 1 | orgCam | \"Tap to start\" 0.", Do("wait 2"));
        Assert.Contains("\"Bonds:2\" 1.00 | \"Tap to restart\"", line);
        Assert.Equal(2, Game.Tower.transform.childCount);
        Assert.True(Game.Tower.transform.position.y <= -3);
        Assert.Equal(new Vector3(187, -20, 0), UICount.GetIntance().transform.position);
    }

    [Fact]
    public void ATapOnTheGameOverScreenStartsAFreshGame()
    {
        Do("wait 2.1");
        Bond();
        Miss("tap ");
        var tower = Game.Tower;
        // A tap right after the break does not bond anything; only after three seconds does a tap
        // start the fresh game.
        Assert.DoesNotContain("correctSound", Do("tap left"));
        Do("wait 3");
        Assert.Contains("correctSound", Do("tap left"));
        Assert.NotSame(tower, Game.Tower);
        // Matches the whole line, including exactly five pieces in the "next" list of the new
        // tower.
        Assert.Matches("^scene 1 \\| mainCam \\| \"Tap to start\" 0\\.\\d\\d \\| \"Bonds:0\" 1.00 \\| Title: TitleAnimation, Logo: LogoStart \\| heard: titleSound \\| next: . . . . .$", Do("wait 1.1"));
        Assert.Equal(25, Game.Tower.transform.childCount);
        Assert.Contains("\"Bonds:1\"", Bond());
    }

    [Theory]
    [InlineData("")]
    [InlineData("tap ")]
    public void EitherSideBondsItsOwnPiecesAndBreaksOnTheOthers(string how)
    {
        Do("wait 2.1");
        foreach (var side in new[] { "L", "R" })
        {
            while (Next != side) Bond(how);
            Assert.Contains("correctSound", Bond(how));
        }
        Assert.Contains("brokeSound", Miss(how));
    }

    [Fact]
    public void EachPairGetsTwoDifferentColours()
    {
        Do("wait 2.1");
        for (int i = 0; i < 30; i++) Bond();
        for (int i = 0; i < 30; i++)
        {
            // Each part's two materials share one name; parts 0 and 1 share one colour and parts 2
            // and 3 share another.
            var colours = Enumerable.Range(0, 4).Select(part => Assert.Single(Part(i, part).Select(m => m.name).Distinct())).ToList();
            Assert.StartsWith("ColorMaterial", colours[0]);
            Assert.Equal(colours[0], colours[1]);
            Assert.Equal(colours[2], colours[3]);
            Assert.NotEqual(colours[0], colours[2]);
        }
    }
}
