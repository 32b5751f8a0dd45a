/*
 * Shows a level in its solved state. It clears the current trails, builds the solution order from
 * the given points, and falls back to the level's own visual solution if that call throws. It then
 * enters and exits each field in order and traces a trail between each pair of neighbours.
 */
using Unravel;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LevelResolver {
    private TraceGenerator traceGenerator;

    public LevelResolver(TraceGenerator traceGenerator) {
        this.traceGenerator = traceGenerator;
    }

    public void Resolve(Level level, List<Vector2> solution = null) {
        List<VisualField> solutionOrder = null; ;
        level.Visual.ClearCurrentTrails();
        try {
            solutionOrder = LevelUtilities.GetSolutionOrder(level.Fields, solution);
        } catch (Exception) {
            solutionOrder = LevelUtilities.GetSolutionOrder(level.Visual);
        }

        VisualField previousField = null;
        for (int i = 0; i < solutionOrder.Count; i++) {
            // The first field is entered with a null previous field.
            solutionOrder[i].OnPlayerEnter(previousField, false);
            solutionOrder[i].OnPlayerExit();
            // The last field has no successor, so n fields get n - 1 traces.
            if (i < solutionOrder.Count - 1) {
                traceGenerator.Trace(solutionOrder[i], solutionOrder[i + 1], false);
            }
            previousField = solutionOrder[i];
        }
    }


}
