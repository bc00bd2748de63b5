/// <summary>
/// Callback types for progress reports, task completion and one- or two-object calls.
/// </summary>
internal delegate void OnProgress(string operationName, int percents);

internal delegate void OnTaskCompleted();

public delegate void OneParameterDelegate(object param);

public delegate void TwoParameterDelegate(object param1, object param2);
