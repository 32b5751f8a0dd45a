using Xunit;

// Tests share the engine stand-in's world and PlayerPrefs: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
