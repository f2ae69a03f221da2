/// <summary>
/// Holds the achievement service for the platform the game runs on.
/// </summary>
public static class AchievementManager
{
    public static IAchievementSystem achievementSystem = new StandaloneAchievementSystem();
}
