namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
	/// <summary>
	/// Kind of contact a fiscal receipt can be sent to.
	/// </summary>
	public enum PaymentContactType
	{
		Email,
		Phone
	}
}
