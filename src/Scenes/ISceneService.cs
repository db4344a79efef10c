namespace MonitorSwitcher.Core.Scenes;

public interface ISceneService
{
    /// <summary>
    /// Null when the scene could not be loaded.
    /// </summary>
    Scene? Read(string sceneName);
}

public interface ILastAppliedSceneStore
{
    /// <summary>
    /// Records which scene was applied most recently, by its name.
    /// </summary>
    void Set(string sceneName);
}
