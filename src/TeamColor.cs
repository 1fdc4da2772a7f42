/// <summary>
/// The team numbers kept in GlobalVariables.team_color: Join_Blue stores 1 and Join_Red stores 2.
/// </summary>
public static class TeamColor
{
    public const int BLUE = 1;
    public const int RED = 2;
}
