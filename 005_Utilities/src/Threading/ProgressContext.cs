/*
 * Keeps a per-thread chain of progress scopes. Create makes a new scope current and inherits the
 * worker and logger of the current scope when none are given. Dispose restores the scope that was
 * current at construction, so scopes should be disposed in reverse creation order.
 */
using log4net;
namespace Utilities.Threading;

/// <summary>Per-thread scope that tracks the nesting level, worker and logger of progress reporting</summary>
public class ProgressContext : IDisposable
{
	[System.ThreadStatic]
	private static ProgressContext? currentContext;
	public static ProgressContext? CurrentContext
	{
		get => currentContext;
		private set => currentContext = value;
	}
	public static int CurrentLevel => CurrentContext is null ? 0 : CurrentContext.Level;

	public static ProgressContext Create(IProgressReportProducer? worker = null, bool incLevel = true, ILog? logger = null)
	{
		// With no current scope the level is 0; otherwise a parent level of 2 gives 3, or stays 2
		// when incLevel is false.
		int nextLevel = 0;
		if (CurrentContext is not null)
		{
			nextLevel = CurrentContext.Level;
			if (incLevel)
				++nextLevel;
		}
		ProgressContext ret = new(worker ?? CurrentContext?.Worker, nextLevel, logger ?? CurrentContext?.Logger);
		CurrentContext = ret;
		return ret;
	}

	public ILog? Logger { get; } = null!;
	private ProgressContext? ParentContext { get; }
	public IProgressReportProducer? Worker { get; }
	public int Level { get; }

	public ProgressContext(IProgressReportProducer? worker, int level, ILog? logger)
	{
		ParentContext	= CurrentContext;
		Worker	= worker;
		Level	= level;
		Logger	= logger;
	}

	public void Dispose() => CurrentContext = ParentContext;
}
