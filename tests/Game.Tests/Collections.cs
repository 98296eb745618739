// The host's sessions and the rules' and protocol's tests share the game's statics (the rule
// state, the message centres, the log): no test runs beside another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
