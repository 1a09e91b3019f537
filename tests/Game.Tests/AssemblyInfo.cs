using Xunit;

// The game keeps its state in statics (DataSaver, pools, the engine's object list): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
