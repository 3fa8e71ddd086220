using Prism.Modularity;

namespace Torvitro.HMS.ReportingModule
{
	/// <summary>
	/// Prism module of the reports, loaded on demand for users holding Reporting_Module_Access. The
	/// first commit holds none of its views, so it adds nothing to the program yet.
	/// </summary>
	public class ReportingModule : IModule
	{
		public void Initialize()
		{
		}
	}
}
