using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a level of the example as the game would: a fresh save, normal time, the scene loaded and started.
static class Play
{
    static bool registered;

    public static void Load(string level)
    {
        // Scenes are registered on the first load only; later loads reuse them.
        if (!registered) { Scenes.RegisterAll(); registered = true; }
        // A fresh save each time, so lives and progress from an earlier test never carry over.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        CameraMovement.bossMode = false;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.LoadLevel(level);
        // One frame so the scene's objects have started before a test looks at them.
        Host.Step();
    }

    public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
