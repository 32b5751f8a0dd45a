using System;

namespace JalvoVio
{
    /// <summary>
    /// A hidden achievement entry; IOSGameCenter only keeps the list.
    /// </summary>
    [Serializable]
    public class AchivementReveal
    {
    }
}
