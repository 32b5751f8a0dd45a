/*
 * Holds the level spawner and trace generator passed to Init and builds a levels provider facade
 * from the serialized generator and levels list; the getters return null until Init has run.
 */
using Unravel;
using UnityEngine;

public class LevelsControllersProvider : MonoBehaviour
{
    [SerializeField] LevelGenerator levelGenerator;
    [SerializeField] LevelsProvider levels;

    LevelSpawner spawner;
    LevelsProviderFacade levelsProvider;
    TraceGenerator traceGenerator;

    public void Init(LevelSpawner spawner, TraceGenerator traceGenerator)
    {
        this.spawner = spawner;
        this.traceGenerator = traceGenerator;
        levelsProvider = new LevelsProviderFacade(levelGenerator, levels);
    }

    public LevelSpawner GetSpawner() { return spawner; }
    public LevelsProviderFacade GetLevelsProvider() { return levelsProvider; }
    public TraceGenerator GetTraceGenerator() { return traceGenerator; }
}
