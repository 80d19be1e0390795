using Xunit;

// BasicFileHandler and SettingErrors are static: the runs must not overlap
[assembly: CollectionBehavior(DisableTestParallelization = true)]
