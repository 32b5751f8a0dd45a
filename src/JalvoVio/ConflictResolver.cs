namespace JalvoVio
{
    /// <summary>
    /// Picks the data to keep when two saved games conflict.
    /// </summary>
    public delegate string ConflictResolver(string newer, string older);
}
