using System;

namespace QQAnalyzer
{
	internal interface ITask
	{
		void RunTask();

		bool IsTaskAllowed(KeyAbstraction keyAbstractionToCheck);

		event OnProgress Progress;

		event OnTaskCompleted TaskCompleted;
	}
}
