/*
 * A runnable task with an identity, name, log file, progress and key check.
 */
using System;

interface ITask : IObservableProgress
{
	Guid Guid{get;}
	void Run();
	string TaskName{get;}
	bool IsTaskAllowed(KeyAbstraction keyAbstractionToCheck);
	string LogFile{get;}
}
