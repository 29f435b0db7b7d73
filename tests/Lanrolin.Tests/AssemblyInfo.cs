using Xunit;

// The tests share bin/Settings.ini and the process-wide PDF engine, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
