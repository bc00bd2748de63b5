global using Fennetor.IMAnalyzer;
global using IM_Analyzer.Analyzers;
global using QQ_Analyzer;

// Tests set the application data folder of the whole process, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
