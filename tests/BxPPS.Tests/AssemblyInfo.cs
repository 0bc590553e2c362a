using Xunit;

// BxPPS_DALModulesManager.Get fills a static Dictionary unguarded (the program registers every company at start):
// no two test classes may call it at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
