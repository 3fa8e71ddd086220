/*
 * A read-only snapshot of one AvailabilityInformationItem, built for printing. Each property is
 * tagged with TranslateField and a Russian display Name for report output. The constructor copies
 * the integer counters and calls Clone on the date range and the counter objects. Private setters
 * mean the constructor is the only place that fills the model.
 */
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Reporting;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Available
{
	public class PrintableAvailabilityModel
	{
		[TranslateField(Name="Период")]
		public DateRange DateRange { get; private set; }
		
		[TranslateField(Name="В блоках")]
		public BlocksOccupationCounters InBlocks { get; private set; }
		
		[TranslateField(Name="В мягких блоках")]
		public BlocksOccupationCounters InSoftBlocks { get; private set; }
		
		[TranslateField(Name="В бронированиях")]
		public ReservationOccupationCounters Reservations { get; private set; }
		
		[TranslateField(Name="Требует ремонта")]
		public int RepairedOoo { get; private set; }
		
		[TranslateField(Name="Ожидает ремонта")]
		public int RepairedOoi { get; private set; }
		
		[TranslateField(Name="Занято")]
		public int TotalOccupied { get; private set; }
		
		[TranslateField(Name="Доступно объектов")]
		public int TotalAvailableCount { get; private set; }
		
		[TranslateField(Name="Возможная перегруппировка")]
		public int OverbookingLimit { get; private set; }

		[TranslateField(Name = "Доступно мужчин")]
		public int FreeForMen { get;  private set; }

		[TranslateField(Name = "Доступно женщин")]
		public int FreeForWoman { get; private set; }

		/// <summary>
		/// Takes its whole state from the given item, and nothing else in the class writes to the
		/// properties afterwards.
		/// </summary>
		public PrintableAvailabilityModel(AvailabilityInformationItem availabilityInformationItem)
		{
			// A null item is accepted, not rejected. The model then has a null DateRange, null
			// counter objects and every integer at 0.
			if (availabilityInformationItem == null) return;

			// The null-conditional Clone keeps a missing nested object null instead of throwing,
			// and non-null objects are replaced by whatever Clone returns.
			DateRange = availabilityInformationItem.DateRange?.Clone();
			InBlocks = availabilityInformationItem.InBlocks?.Clone();
			InSoftBlocks = availabilityInformationItem.InSoftBlocks?.Clone();
			Reservations = availabilityInformationItem.Reservations?.Clone();
			// These are integers, so assigning them copies the value and needs no Clone.
			RepairedOoo = availabilityInformationItem.RepairedOoo;
			RepairedOoi = availabilityInformationItem.RepairedOoi;
			TotalOccupied = availabilityInformationItem.TotalOccupied;
			TotalAvailableCount = availabilityInformationItem.TotalAvailableCount;
			OverbookingLimit = availabilityInformationItem.OverbookingLimit;
			FreeForMen = availabilityInformationItem.FreeForMen;
			FreeForWoman = availabilityInformationItem.FreeForWoman;
		}
	}
}
