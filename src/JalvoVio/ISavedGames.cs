namespace JalvoVio
{
    /// <summary>
    /// A cloud saved-games service; results come back by SendMessage to its GameObject.
    /// </summary>
    public interface ISavedGames
    {
        bool p_IsAuthenticated { get; }

        void InternalInit();

        void StartLoadingSavedGames();

        void SaveGame(string data, ConflictResolver conflictResolveDelegate);
    }
}
