// The tests share process-wide state (JsonConvert.DefaultSettings, Application.Current, the service provider),
// so test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
