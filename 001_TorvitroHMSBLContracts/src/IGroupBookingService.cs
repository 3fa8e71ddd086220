namespace Torvitro.HMS.BL.Contracts
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using Torvitro.HMS.BL.Contracts.Booking;
    using Torvitro.HMS.BL.Contracts.Booking.Groups;
    using Torvitro.HMS.BL.Contracts.Groups;
    using Torvitro.HMS.Entities;
    using Torvitro.HMS.BL.Contracts.Events;
    using Quirco.Common.Infrastructure.Confirmations;
    using Quirco.Common.Infrastructure.Faults;
    using Quirco.Common.Infrastructure.WCF;
    using Quirco.Common.Infrastructure.WCF.Logging;

    #endregion

    /// <summary>
    /// Сервис группового бронирования.
    /// </summary>
    [ServiceContract(Namespace = "http://vendor.example")]
    [FaultContractBehavior]
    [ServiceKnownType(typeof(NotificationContainer<GroupBookingModel>))]
    [ServiceKnownType(typeof(NotificationContainer<GroupBooking>))]
    [ServiceKnownType(typeof(ConfirmedContainer<GroupBooking>))]
    [ServiceKnownType(typeof(ConfirmedContainer<GroupBookingModel>))]
    public interface IGroupBookingService
    {
        /// <summary>
        /// Загрузить групповое бронирование по идентификатору групповой брони.
        /// </summary>
        /// <param name="bookingId">Идентификатор групповой брони.</param>
        /// <param name="includeIndividual">Включить в выборку индивидуальные бронирования.</param>
        /// <returns>Групповая бронь.</returns>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        GroupBookingModel LoadBooking(long bookingId, bool includeIndividual);

        /// <summary>
        /// Загрузить групповое бронирование по номеру генерик-брони.
        /// </summary>
        /// <param name="genericNo">Номер генерик-брони.</param>
        /// <param name="includeIndividual">Всключить в выборку индивидуальные бронирования.</param>
        /// <returns>Групповая бронь.</returns>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        GroupBookingModel LoadBookingByGenericNo(string genericNo, bool includeIndividual);

        /// <summary>
        /// Загрузить групповое бронирование по GUID генерик-брони.
        /// </summary>
        /// <param name="guid">GUID генерик-брони.</param>
        /// <param name="includeIndividual">Включить в выборку индивидуальные бронирования.</param>
        /// <returns>Групповая бронь.</returns>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        GroupBookingModel LoadBookingByGuid(Guid guid, bool includeIndividual);

        /// <summary>
        /// Создать/обновить модель группового бронирования.
        /// </summary>
        /// <param name="model">Модель группового бронирования.</param>
        /// <returns>Созданная/обновленная модель группового бронирования.</returns>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<GroupBookingModel>))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConcurrencyViolation<GroupBookingModel>))]
        [LogOperation]
        GroupBookingModel MergeBooking(GroupBookingModel model);

        /// <summary>
        /// Создать пустое групповое бронирование, не сохранять, RecordTime = DateTime.MinValue.
        /// </summary>
        /// <param name="propertyId">Идентификатор отеля.</param>
        /// <returns>Модель группового бронирования.</returns>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        GroupBookingModel CreateNewBooking(long propertyId);

        /// <summary>
        /// Клонировать групповое бронирование.
        /// </summary>
        /// <param name="model">Модель группового бронирования.</param>
        /// <param name="container">Контейнер для несохраненных изменений.</param>
        /// <returns>Модель группового бронирования.</returns>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        GroupBookingModel CloneGroupBooking(GroupBookingModel model, NotificationContainer container);

        /// <summary>
        /// Сохранить групповое бронирование.
        /// </summary>
        /// <param name="saveRequest">Запрос на сохранение группового бронирования.</param>
        /// <returns>Модель группового бронирования.</returns>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(ConcurrencyViolation<GroupBookingModel>))]
        [LogOperation]
        GroupBookingModel SaveBooking(SaveGroupBookingRequest saveRequest);

        /// <summary>
        /// Найти групповые бронирования в соответствии с фильтром.
        /// </summary>
        /// <param name="filter">Фильтр.</param>
        /// <returns>Групповые бронирования.</returns>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        List<GroupBookingDto> FindGroupBookings(Booking.Groups.GroupBookingFilter filter);

        /// <summary>
        /// Изменить статус группового бронирования.
        /// </summary>
        /// <param name="request">Запрос на изменение статуса группового бронирования.</param>
        /// <returns>Модель группового бронирования.</returns>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<GroupBooking>))]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        GroupBookingModel ChangeStatus(ChangeGroupBookingStatusRequest request);

        /// <summary>
        /// Создать бронирования в доступном остатке для группового бронирования.
        /// </summary>
        /// <param name="model">Модель группового бронирования.</param>
        /// <param name="container">Контейнер для несохраненных изменений.</param>
        /// <returns>Модель группового бронирования.</returns>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<GroupBookingModel>))]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(ConfirmedContainer))]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        GroupBookingModel CreateBookingsInQuota(GroupBookingModel model, NotificationContainer<GroupBookingModel> container);


        /// <summary>
        /// Сменить статус индивидуальных бронирований.
        /// </summary>
        /// <param name="request">Запрос на изменение статуса группового бронирования.</param>
        /// <param name="reservationIds">Идентификаторы индивидуальных бронирований.</param>
        /// <returns>Модель группового бронирования.</returns>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(ValidationFault<GroupBooking>))]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(NotificationContainer<GroupBookingModel>))]
        [FaultContract(typeof(NotificationContainer))]
        [LogOperation]
        GroupBookingModel ChangeIndividualBookingsStatus(ChangeGroupBookingStatusRequest request, List<long> reservationIds);

        /// <summary>
        /// Отменить бронирования.
        /// </summary>
        /// <param name="booking">Бронирование.</param>
        /// <param name="notifications">Контейнер для уведомлений.</param>
        /// <param name="cancellationReasonId">Идентификатор причины отмены бронирования.</param>
        [OperationContract]
        [FaultContract(typeof(NotificationContainer))]
        [LogOperation]
        void CancelIndividualBookings(GroupBooking booking, NotificationContainer notifications, long? cancellationReasonId);

        /// <summary>
        /// Получить заезды и выезды гостей с транспортными сообщениями. Для печати вутчеров заселения (таблица AIR-101) в текущий день-сутки.
        /// </summary>
        /// <param name="filter">Фильтр.</param>
        /// <returns>Бронирования для отобращения.</returns>
        [OperationContract]
        [LogOperation]
        Task<List<LodgingReservation>> FindLodgingReservationsAsync(LodgingReservationFilter filter);
    }
}
