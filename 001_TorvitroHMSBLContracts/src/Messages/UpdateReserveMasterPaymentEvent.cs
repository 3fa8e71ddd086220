using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
	/// <summary>
	/// Событие, которое связывает изменения платежей с мастер-бронированием.
	/// По сути вызывает обновление пересчета денег к оплате в мастер-бронировании.
	/// </summary>
	public class UpdateReserveMasterPaymentEvent : PubSubEvent<object>
	{
	}
}
