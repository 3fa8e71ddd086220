/*
 * Plain pair of a culture code and its display name, offered as a language choice.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.User
{
	public class CultureViewModel
	{
		public CultureViewModel()
		{
		}

		public string Code { get; set; }

		public string Name { get; set; }
	}
}
