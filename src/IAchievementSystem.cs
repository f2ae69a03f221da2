/// <summary>
/// The platform service that keeps the player's achievements.
/// </summary>
public interface IAchievementSystem
{
    void UnlockAchievement(Achievement achievement);
}
