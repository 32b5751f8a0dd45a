/*
 * Exposes a level's visual fields as nested lists, its start and end fields, and a count.
 */
using System.Collections.Generic;

public interface LevelVisualFieldsProvider
{
    List<List<VisualField>> Fields { get; }
    VisualField StartField { get; }
    VisualField EndField { get; }

    int ExistingFieldsOnLevel();
}
