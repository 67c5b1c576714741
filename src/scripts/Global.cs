/// <summary>
/// Static values kept across scene loads: the selected level index and the main-menu part to open.
/// </summary>
public static class Global
{
	public enum MainMenuGoTo
	{
		MainMenu,
		LevelSelect,
		Customise
	}
	
	public static int iSelectedLevel;
	public static MainMenuGoTo nMainMenuGoTo;
}

public static class Global_SceneNames
{
	public const string sMainMenu = "MainMenu";
}
