/*
 * Data-contract codes for dashboard indicators, each with a Russian label written as words run
 * together in its Description. Values come in blocks: 1 to 4, 20 and 21, 30 and 31, 50 to 53, 70
 * to 76, 90 to 93, and 100 to 118. DataContractSerializer writes enum members by name, so renaming
 * a member changes the wire form while renumbering does not.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.PropertyService
{
    [DataContract]
    public enum DashboardIndicatorType
    {
        /// <summary>
        /// The first four values are room counts: total, out of inventory, out of order and
        /// available for sale.
        /// </summary>
        [EnumMember]
        [Description("ВсегоНомеров")]
        TotalLivingRoomCount = 1,

        [EnumMember]
        [Description("ВнеПродаж")]
        OutOfInventaryCount = 2,

        [EnumMember]
        [Description("НаРемонте")]
        OutOfOrderCount = 3,

        [EnumMember]
        [Description("ВсегоДляПродажи")]
        TotalAvailableForSaleCount = 4,

        [EnumMember]
        [Description("ДоходСКомнат")]
        ExpectedRoomRevenue = 20,

        [EnumMember]
        [Description("СреднийДоходНаКомнату")]
        AverageTodayRoomRevenue = 21,

        /// <summary>
        /// Shares the label Занято with 51 and 104, so the Description cannot tell these apart and
        /// only the member or its value can.
        /// </summary>
        [EnumMember]
        [Description("Занято")]
        RoomInfoInhouse = 30,

        [EnumMember]
        [Description("Завтра")]
        GuestInfoTomorrow = 31,

        /// <summary>
        /// Свободно is reused by 108, and the labels of 53 and 52 are reused by 109 and 110.
        /// </summary>
        [EnumMember]
        [Description("Свободно")]
        RoomInfoFree = 50,

        [EnumMember]
        [Description("Занято")]
        RoomInfoReservedOrInhouse = 51,

        [EnumMember]
        [Description("УезжаютСегодня")]
        RoomInfoDepartureToday = 52,

        [EnumMember]
        [Description("ПриезжаютСегодня")]
        RoomInfoArrivingToday = 53,

        /// <summary>
        /// Values 70 to 76 count today's departures, arrivals, day use, walk-ins, cancellations on
        /// the arrival date, the wait list and planned room changes.
        /// </summary>
        [EnumMember]
        [Description("Выехало")]
        TodayDepartured = 70,

        [EnumMember]
        [Description("ЗаехалоСегодня")]
        TodayArrived = 71,

        [EnumMember]
        [Description("ЧасовоеБронирование")]
        TodayDayUse = 72,

        [EnumMember]
        [Description("ЗаездБезБрони")]
        TodayWalkin = 73,

        [EnumMember]
        [Description("АннулированоВДеньЗаезда")]
        TodayCanceledOnArrivalDate = 74,

        [EnumMember]
        [Description("БронейВЛистеОжидания")]
        TodayWaitList = 75,

        [EnumMember]
        [Description("ЗапланированныеПереезды")]
        TodayPlannedRoomChange = 76,

        [EnumMember]
        [Description("Индивидуальные")]
        TodayIndividualReservations = 90,

        [EnumMember]
        [Description("Групповые")]
        TodayGroupReservations = 91,

        [EnumMember]
        [Description("НеиспользованныеБлоки")]
        TodayUnusedBlocks = 92,

        [EnumMember]
        [Description("ЗанятоПомещений")]
        BusyLodging = 93,

        // 100 to 118: the property dashboard of the property module (late departures, guests,
        // housekeeping and door keys).
        [EnumMember]
        [Description("РаннийЗаезд")]
        EarlyCheckIn = 100,

        [EnumMember]
        [Description("ПоздниеЗаявки")]
        LateAdvertisement = 101,

        [EnumMember]
        [Description("ЗаявленныйПозднийВыезд")]
        AdvertisedLateDeparture = 102,

        [EnumMember]
        [Description("НезаявленныйПозднийВыезд")]
        UnannouncedLateDeparture = 103,

        [EnumMember]
        [Description("Занято")]
        Occupied = 104,

        [EnumMember]
        [Description("ВсегоГостей")]
        TotalGuests = 105,

        [EnumMember]
        [Description("ВсегоДетей")]
        TotalChildGuests = 106,

        [EnumMember]
        [Description("Заезды")]
        Arrivals = 107,

        [EnumMember]
        [Description("Свободно")]
        VacantRooms = 108,

        [EnumMember]
        [Description("ПриезжаютСегодня")]
        ArrivalsToday = 109,

        [EnumMember]
        [Description("УезжаютСегодня")]
        DepartureToday = 110,

        /// <summary>
        /// Values 111 and 112 split rooms by cleaning state, and 113 counts the attendants
        /// assigned.
        /// </summary>
        [EnumMember]
        [Description("НеУбрано")]
        NotWashed = 111,

        [EnumMember]
        [Description("Убрано")]
        WashedRooms = 112,

        [EnumMember]
        [Description("НазначеноГорничных")]
        AttendantsAssigned = 113,

        /// <summary>
        /// Values 114 to 116 count tasks in total, in work and completed, and 117 and 118 split
        /// door keys into issued and not issued.
        /// </summary>
        [EnumMember]
        [Description("ВсегоЗадач")]
        TaskCount = 114,

        [EnumMember]
        [Description("ЗадачВРаботе")]
        TaskInWork = 115,

        [EnumMember]
        [Description("ЗадачВыполнено")]
        TaskCompleted = 116,

        [EnumMember]
        [Description("КлючиВыданы")]
        DoorKeyIssued = 117,

        [EnumMember]
        [Description("КлючиНеВыданы")]
        DoorKeyNotIssued = 118
    }
}
