using Prism.Modularity;

namespace Torvitro.HMS.Desktop.TasksModule
{
	/// <summary>
	/// Prism module of the tasks, loaded on demand for users holding Tasks_Module_Access. The
	/// first commit holds none of its views, so it adds nothing to the program yet.
	/// </summary>
	public class TasksModule : IModule
	{
		public void Initialize()
		{
		}
	}
}
