/*
 * Rates a level for use by counting how many of its moves cross earlier ones and how many
 * solutions it has, and returns both in a LevelUsability.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Unravel
{
    public class LevelUsabilitySpecifier : MonoBehaviour
    {
        public LevelUsability GetUsability(Level level)
        {
            List<Move> moves = LevelUtilities.GetMoves(level);
            int crossingCount = LevelUtilities.GetCrossingCount(moves);

            SolutionsCountCounter solutionCounter = new SolutionsCountCounter(level);
            int solutionsCount = solutionCounter.GetSoluionsCount();

            return new LevelUsability(crossingCount, solutionsCount);
        }
    }
}
