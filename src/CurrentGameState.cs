public enum CurrentGameState
{
    InLevelSelector,
    InGameplay,
    InGallery,
    GameplayToGallery,
    GalleryToGameplay1,
    GalleryToGameplay2,
    LevelSelectorToGallery,
    GalleryToLevelSelector
}
