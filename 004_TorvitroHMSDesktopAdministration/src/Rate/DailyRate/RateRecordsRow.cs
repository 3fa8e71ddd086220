using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate.DailyRate
{
	/// <summary>
	/// One grid row: a room type with its per-date prices, the first entry being the current day.
	/// </summary>
	public class RateRecordsRow
	{
		/// <summary>
		/// Room type
		/// </summary>
		public RoomTypeViewModel Title { get; set; }

		/// <summary>
		/// Prices for collection of room types for a particular date
		/// </summary>
		public List<RateRecordViewModel> Items { get; set; }

		/// <summary>
		/// Prices for the current day (one price for each room type)
		/// </summary>
		public RateRecordViewModel FirstItem
		{
			get
			{
				// Items is read once into a local so the null check and FirstOrDefault act on the
				// same list; null or empty Items yields null.
				var items = Items;
				return items?.FirstOrDefault();
			}
		}
	}
}
