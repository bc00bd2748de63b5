using System;

namespace QQAnalyzer
{
	public interface ITask
	{
		void RunTask();

		bool IsTaskAllowed(KeyAbstraction keyAbstractionToCheck);

		event OnProgress Progress;

		event OnTaskCompleted TaskCompleted;
	}
}
