/*
 * The game's achievements; RankingCloudAdapter gives each one a platform id.
 */
namespace JalvoVio
{
    public enum RCAchievement
    {
        TutorialCompleted,
        StarterCompleted,
        GalleriesCompleted
    }
}
