/// <summary>
/// Screens a package UI opens from, numbered from 1 (Home) to 4 (Setting).
/// </summary>
public enum OpenPackageUIEnum
{
    Home = 1,
    Level,
    GameOver,
    Setting
}
