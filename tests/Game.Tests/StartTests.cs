/*
 * Checks that a start with fresh prefs shows the menu with 100 gold. It also checks that gold
 * earned in one host run is saved and shown at the next start.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMenuWithTheGold()
    {
        string output = HostRun.Play(HostRun.NewPrefs());

        Assert.Contains("pages: BGUI MenuUI\n", output);
        Assert.Contains("MenuUI/top_right/Coin/GoldNum = 100\n", output);
    }

    [Fact]
    public void GoldKeptInPlayerPrefsShowsOnTheNextStart()
    {
        string prefs = HostRun.NewPrefs();
        // Confirming the rate dialog pays 300 gold (100 to 400).
        string first = HostRun.Play(prefs, "click MenuUI/Center/layout/Rate", "click RateUI/Root/BG0/Confirm");
        Assert.Contains("MenuUI/top_right/Coin/GoldNum = 400\n", first);

        // A second run on the same prefs path starts from the saved 400.
        string next = HostRun.Play(prefs);

        Assert.Contains("MenuUI/top_right/Coin/GoldNum = 400\n", next);
    }
}
