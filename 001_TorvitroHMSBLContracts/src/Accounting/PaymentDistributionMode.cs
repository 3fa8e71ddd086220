/*
 * Lists the ways a payment can be distributed. Each value carries a Russian display name through
 * the DataAnnotations Display attribute, which user interface tooling can show in place of the
 * enum name.
 */
using System.ComponentModel.DataAnnotations;

namespace Torvitro.HMS.BL.Contracts.Accounting
{
	public enum PaymentDistributionMode
	{
		[Display(Name = "Не разносить")]
		DontPay,
		[Display(Name = "Всё на главного гостя")]
		AllOnMainGuest,
		[Display(Name = "По сумме гарантии")]
		ByGuaranteeSum,
		[Display(Name = "Последовательно")]
		Sequentially,
		[Display(Name = "Последовательно по сумме проживания")]
		SequentiallyByStay,
		[Display(Name = "Прямой счёт плательщику")]
		DirectBill
	}
}
