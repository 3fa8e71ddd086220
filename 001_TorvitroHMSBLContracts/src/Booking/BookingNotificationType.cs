/*
 * Long-valued codes for booking notifications and confirmations, grouped by thousands: the 1000s,
 * the 2000s and 3000.
 */
namespace Torvitro.HMS.BL.Contracts.Booking
{
    public enum BookingNotificationType : long
    {
        /// <summary>
        /// Values are set explicitly, and no member has the value 1001.
        /// </summary>
        CheckingOutEarlierThanPlanned = 1000L,
        RoomAlreadyOccupied = 1002L,
        WrongInDay = 2000L,
        CancelConfirmation = 2001L,
        WaitListConfirmation = 2002L,
        CancelFromInhouse = 2003L,
        JoinBalanceFailure = 3000L,
        /// <summary>
        /// Declared after 3000, though its value of 2004 continues the 2000 block.
        /// </summary>
        NoShowToInHouseConfirmation = 2004L,

        ChooseRoom = 2005L,
        TimelinePosted = 2006L,
        JoinBookingConfirmation = 2007L,
        WaitListRoomAssignedConfirmation = 2008L,
        CancelReasonConfirmation = 2009L,
        SharedBookingDetaching = 2010L,
        ChangesWillBeAppliedToAllBookings = 2011L,
        CreateAutoTransferInstruction = 2012L,
        CheckForSplitOnSettling = 2013L,
        JoinToSharedBookingConfirmation = 2014L,
        JoinToSharedBookingManualRecalculateConfirmation = 2015L,
        /// <summary>
        /// 2017 is declared before 2016, and either order compiles the same.
        /// </summary>
        GroupBookingAddToWaitList = 2017L,
        ChangeAutoTransferInstruction = 2016L
    }
}
