namespace MonitorSwitcher.Core.Scenes;

public interface ISceneService
{
    Scene Read(string sceneName);
}

public interface ILastAppliedSceneStore
{
    /// <summary>
    /// Records which scene was applied most recently, by its name.
    /// </summary>
    void Set(string sceneName);
}
