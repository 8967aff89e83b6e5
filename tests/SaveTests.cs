/*
 * Checks persistence and the debug keys: the save is stored encrypted under the "system" key and
 * read back by a later run sharing the same Prefs.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void StateIsSavedEncryptedAndReadOnTheNextStart()
    {
        var first = GameRun.Played(coins: 1234);
        // Key C adds 1000 coins, taking 1234 to 2234.
        first.Run("key C", "wait 0.2");
        string saved = PlayerPrefs.GetString("system");
        Assert.DoesNotContain("2234", saved);
        Assert.Contains("<coins>2234</coins>", SaveHelper.Decrypt(saved));

        new GameRun(prefs: first.Prefs).Run("wait 0.5");
        Assert.Equal(2234, GameRun.State.coins);
        GameRun.NoErrors();
    }

    [Fact]
    public void DebugKeysRaiseAndLowerTheLevelAndResetTheSave()
    {
        var run = GameRun.Played();
        run.Run("key I", "key I", "key R");
        Assert.Equal(2, GameRun.State.playerLevel);
        run.Run("key D");
        // Key D deletes the saved "system" entry.
        Assert.False(PlayerPrefs.HasKey("system"));
    }
}
