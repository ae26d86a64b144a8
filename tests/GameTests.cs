using System.IO;
using System.Linq;
using Xunit;

// Plays the game through the host's commands from a fresh menu. The engine's state is static, as in Unity,
// so the tests stay in one class, which runs them one at a time.
public class GameTests
{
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

    [Fact]
    public void PlayLoadsTheStartingArea()
    {
        Assert.StartsWith("Menu at", Show());
        Assert.StartsWith("StartingArea at", Show("click MudarCena"));
    }
}
