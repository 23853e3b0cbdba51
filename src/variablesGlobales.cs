/// <summary>
/// Values kept across scenes.
/// </summary>
public static class variablesGlobales
{
    public static string currentScene;
}
