using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Plays the game through the host's commands from a fresh menu. The engine's state is static, as in Unity,
// so the tests stay in one class, which runs them one at a time.
public class GameTests
{
    // Stops the player at x 7.5 in the arena, 0.08 s after the boss appeared.
    static readonly string[] IntoArena = { "click MudarCena", "axis 1 0", "wait 1.5", "axis 0 0" };

    public GameTests()
    {
        Program.Start();
    }

    // Runs the commands, then show, and gives what they printed.
    static string Show(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands.Append("show"))
        {
            Program.Run(command, output);
        }
        return output.ToString();
    }

    // The field's value on each show line of the objects with that name.
    static string[] Fields(string show, string name, string field)
    {
        return show.Split('\n').Where(line => line.StartsWith(name + " "))
            .Select(line => Regex.Match(line, " " + field + @"=(\([^)]*\)|\S+)").Groups[1].Value).ToArray();
    }

    [Fact]
    public void PlayLoadsTheStartingArea()
    {
        Assert.StartsWith("Menu at", Show());
        Assert.StartsWith("StartingArea at", Show("click MudarCena"));
    }

    [Fact]
    public void DifficultySetsTheBossHp()
    {
        Assert.Contains(" hp=450 ", Show(IntoArena.Prepend("click AumentarVida").ToArray()));
        Program.Start();
        Assert.Contains(" hp=150 ", Show(IntoArena.Prepend("click DiminuirVida").ToArray()));
    }

    [Fact]
    public void TutorialTextToggles()
    {
        Assert.DoesNotContain("\nTutorialText ", Show());
        Assert.Contains("\nTutorialText ", Show("click Set"));
        Assert.DoesNotContain("\nTutorialText ", Show("click Set"));
    }

    [Fact]
    public void PlayerMovesSprintsAndFaces()
    {
        string show = Show("click MudarCena", "axis 1 1", "wait 1");
        Assert.Equal("(3.536, 3.536)", Fields(show, "Player", "linearVelocity")[0]);
        Assert.Contains("state=Anim_Player_Move_Right", show);
        string[] entered = Fields(show, "Player", "entered");

        show = Show("axis -1 0", "key LeftShift 1", "wait 0.1");
        Assert.Equal("(-7.5, 0)", Fields(show, "Player", "linearVelocity")[0]);
        Assert.Equal(entered, Fields(show, "Player", "entered"));
        Assert.Contains("flipX=True", show);

        show = Show("axis 0 -1", "key LeftShift 0", "wait 0.1");
        Assert.Equal("(0, -5)", Fields(show, "Player", "linearVelocity")[0]);
        Assert.Contains("flipX=True", show);

        show = Show("axis 1 0", "wait 0.1", "axis 0 0", "wait 0.1");
        Assert.Contains("state=Idle_Right flipX=False", show);
    }

    [Fact]
    public void ShootingFiresAtTheMouseOncePerSecond()
    {
        // With the camera at (0, 0), pixel (700, 600) is the world point (5, 5).
        string show = Show("click MudarCena", "mouse 700 600", "wait 0.9", "mouse 700 300");
        Assert.Equal(new[] { "(7.071, 7.071)" }, Fields(show, "Bullet", "linearVelocity"));

        show = Show("wait 0.1", "mouse 700 300");
        Assert.Equal(new[] { "(7.071, 7.071)", "(10, 0)" }, Fields(show, "Bullet", "linearVelocity"));
    }

    [Fact]
    public void BulletPassesItsShooterAndIsGoneOnWhatItHits()
    {
        Show(IntoArena.Prepend("click DiminuirVida").ToArray());
        Assert.Single(Fields(Show("mouse 800 300", "wait 1"), "Bullet", "position"));

        // A shot to the left is gone on the wall; the first still flies to the boss.
        Assert.Single(Fields(Show("mouse 0 300", "wait 0.2"), "Bullet", "position"));

        string show = Show("wait 1.2");
        Assert.DoesNotContain("\nBullet ", show);
        Assert.Contains(" hp=140 ", show);
    }

    [Fact]
    public void CameraCoversAnEighthOfTheGapEachFrame()
    {
        string show = Show("click MudarCena", "axis 1 0", "wait 1", "axis 0 0", "wait 0.1");
        Assert.Contains("Player position=(5, 0, 0)", show);
        Assert.Contains("Camera position=(4.59, 0, -10)", show);

        // 4.59 + (5 - 4.59) * 0.125
        Assert.Contains("Camera position=(4.641, 0, -10)", Show("wait 0.02"));
    }

    [Fact]
    public void EnemyHitsThePlayerAndIsKnockedBack()
    {
        // The enemy, 20 units to the left, touches the player at 9.54 s and chases again 1.5 s later.
        string show = Show("click MudarCena", "wait 10");
        Assert.Contains("_hitpoints=80 ", show);
        Assert.Contains("linearVelocity=(-9.999, 0) speed=2 knockbackForce=10 IsKnockedback=True", show);
        Assert.Contains("IsKnockedback=True", Show("wait 0.9"));
        Assert.Contains("IsKnockedback=False", Show("wait 0.2"));
    }

    [Fact]
    public void KnockbackEndsWhenTheEnemyHitsTheWall()
    {
        // At x 9 the knockback meets the arena's left wall.
        Assert.Contains("_hitpoints=55 ", Show("click MudarCena", "axis 1 0", "wait 1.8", "axis 0 0", "wait 12.1"));

        string show = Show("wait 0.3");
        Assert.Contains("_hitpoints=35 ", show);
        Assert.Contains("IsKnockedback=False", show);
    }

    [Fact]
    public void GameOverReturnsToTheMenu()
    {
        string show = Show("click MudarCena", "axis 1 0", "wait 1.8", "axis 0 0", "wait 13.3");
        Assert.Contains("_hitpoints=-5 ", show);
        Assert.Contains("\nGameOverText ", show);
        Assert.StartsWith("Menu", Show("wait 1.5"));
    }

    [Fact]
    public void ArenaShowsTheBarrierAndBossOnEntry()
    {
        string show = Show("click MudarCena", "axis 1 0", "wait 1.3");
        Assert.DoesNotContain("\nBarrier ", show);
        Assert.DoesNotContain("\nBoss ", show);

        show = Show("wait 0.2");
        Assert.Contains("\nBarrier ", show);
        Assert.Contains("\nBoss ", show);
    }

    [Fact]
    public void BossCastsItsFourSpellsOnTheirTimers()
    {
        Assert.DoesNotContain("\nBeam ", Show(IntoArena.Append("wait 2.82").ToArray()));

        // Spell 3 at 3 s.
        string[] beams = Fields(Show("wait 0.2"), "Beam", "linearVelocity");
        Assert.Equal(8, beams.Length);
        Assert.Equal("(-2.357, 2.357)", beams[3]);

        // Spell 2 at 5 s, at the player at x 7.5 and 1.5 and 2.5 units to each side.
        beams = Fields(Show("wait 2"), "Beam", "linearVelocity").Skip(8).ToArray();
        Assert.Equal(new[] { "(-4.969, 0.552)", "(-4.989, 0.333)", "(-5, 0)", "(-4.989, -0.333)", "(-4.969, -0.552)" }, beams);

        // Spell 3 again at 6 s; the first ring's beam to the right is gone on the wall.
        Assert.Single(Fields(Show("wait 1"), "Beam", "linearVelocity"), "(3.333, 0)");

        // Spell 1 at 7 s, and spell 2 again.
        string show = Show("wait 1");
        Assert.Equal(new[] { "(7.5, 1, 0)" }, Fields(show, "Spell1Area", "position"));
        Assert.Equal(2, Fields(show, "Beam", "linearVelocity").Count(velocity => velocity == "(-5, 0)"));

        // Spell 4 at 12 s.
        string[] areas = Fields(Show("wait 5"), "Spell4Area", "position");
        Assert.Equal(new[] { "(35, 0, 0)", "(27.5, 4.33, 0)", "(27.5, -4.33, 0)" }, areas);

        // Spell 1 again at 13 s.
        Assert.Single(Fields(Show("wait 1"), "Spell1Area", "position"));
    }

    [Fact]
    public void BeatingTheBossShowsWinningAndReturnsToTheMenu()
    {
        Show(IntoArena.Prepend("click DiminuirVida").ToArray());
        for (int shot = 0; shot < 15; shot++)
        {
            Show("mouse 800 300", "wait 1");
            if (shot == 12)
            {
                // Out of the spell 1 area.
                Show("axis 0 -1", "wait 0.12", "axis 0 0");
            }
        }

        string show = Show("wait 2");
        Assert.Contains(" hp=0 ", show);
        Assert.Contains("\nWinningText ", show);
        Assert.StartsWith("Menu", Show("wait 1.2"));
    }

    [Fact]
    public void SpellAreaHurtsEachFullSecondUntilItIsGone()
    {
        Assert.Contains("\nSpell1Area ", Show(IntoArena.Append("wait 7.02").ToArray()));

        Assert.Contains("_hitpoints=100 ", Show("wait 0.8"));
        Assert.Contains("_hitpoints=85 ", Show("wait 0.2"));
        Assert.Contains("_hitpoints=70 ", Show("wait 1"));
        Assert.Contains("\nSpell1Area ", Show("wait 1.8"));
        Assert.DoesNotContain("\nSpell1Area ", Show("wait 0.2"));
    }

    [Fact]
    public void BeamsHurtThePlayerAndGoOnTheWallOrWithTime()
    {
        // At x 16 spell 2 reaches the player; the boss appeared 1.78 s ago.
        Show("click MudarCena", "axis 1 0", "wait 3.2", "axis 0 0");

        // The ring's beam to the right meets the wall before its 3 s.
        Assert.Single(Fields(Show("wait 3.12"), "Beam", "linearVelocity"), "(3.333, 0)");
        Assert.DoesNotContain("(3.333, 0)", Fields(Show("wait 0.6"), "Beam", "linearVelocity"));

        // Spell 2 at 5 s and 7 s: the middle beam of 5 s hits the player, the others go at 8 s.
        string show = Show("wait 2");
        Assert.Contains("_hitpoints=100 ", show);
        Assert.Equal(2, Fields(show, "Beam", "linearVelocity").Count(velocity => velocity == "(-5, 0)"));

        show = Show("wait 0.3");
        Assert.Contains("_hitpoints=85 ", show);
        Assert.Single(Fields(show, "Beam", "linearVelocity"), "(-5, 0)");
        Assert.Equal(2, Fields(show, "Beam", "linearVelocity").Count(velocity => velocity == "(-4.922, 0.879)"));
        Assert.Single(Fields(Show("wait 0.3"), "Beam", "linearVelocity"), "(-4.922, 0.879)");
    }

    [Fact]
    public void UnknownCommandIsAnsweredAndThePlayGoesOn()
    {
        Assert.StartsWith("unknown command: jump\nMenu at", Show("jump"));
    }
}
