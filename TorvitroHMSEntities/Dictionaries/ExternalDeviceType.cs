/*
 * Five distinct device kinds, numbered implicitly from 0 to 4; every later member is an alias that
 * shares a value with one of them, so an alias compares equal to its target.
 */
namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Kind of external device a device interface drives.
    /// </summary>
    public enum ExternalDeviceType
    {
        FiscalPrinter,
        KeyCardDevice,
        CreditCardDevice,
        PassportReader,
        NfcReader,
        FiscalRegister = FiscalPrinter,
        KeyCard = KeyCardDevice,
        CreditCard = CreditCardDevice,
        CreditCardTerminal = CreditCardDevice,
        CardTerminal = CreditCardDevice,
        RecognitionDevice = PassportReader,
        Nfc = NfcReader
    }
}
