/*
 * Loads the Run menu, has the Events object's EventManager start the game, expects Walk, then
 * after a second checks that a JM exists and every enabled behaviour started.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsFromTheMenuIntoLevelOne()
    {
        Play.Load("Run");
        Play.Find<EventManager>("Events").LoadLevel();
        Assert.Equal("Walk", Application.loadedLevelName);

        Host.Run(1f);

        MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        Assert.Contains(behaviours, b => b is JM);
        Assert.All(behaviours, b => Assert.True(b.started || !b.enabled, b.GetType().Name + " on " + b.name + " did not start"));
    }
}
