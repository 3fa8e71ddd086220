/*
 * Preauthorization states with Russian display text. Created is 0, so a status that was never
 * assigned reads as Created.
 */
using System.ComponentModel;

namespace Torvitro.HMS.BL.Contracts.Folio.Preauthorization
{
    public enum PreauthorizationStatus
    {
        [Description("Новая")]
        Created = 0,

        [Description("Закрыта")]
        Closed = 1,

        [Description("Отменена")]
        Cancelled = 2,

        [Description("Ожидает списания")]
        AwaitsCapture = 3
    }
}
