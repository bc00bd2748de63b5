#region Namespaces that the program's files share
global using Fennetor.IMAnalyzer;
global using Fennetor.IMAnalyzer.Messengers;
global using IM_Analyzer.Analyzers;
global using QQAnalyzer;
global using QQ_Analyzer;
#endregion

#region One type under several names: the one that callers mean
global using Messenger = MessengerType;
global using TimePeriodOptions = Fennetor.IMAnalyzer.TimePeriodOptions;
global using IHistoryExporter = QQAnalyzer.IHistoryExporter;
global using Message = IM_Analyzer.Analyzers.Message;
#endregion
