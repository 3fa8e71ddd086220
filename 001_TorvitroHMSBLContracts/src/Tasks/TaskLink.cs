/*
 * Holds the string key "anchorTask" as a shared read-only value.
 */
namespace Torvitro.HMS.BL.Contracts.Tasks
{
	public static class TaskLink
	{
		public static readonly string AnchorTask = "anchorTask";
	}
}
