// Stand-in for the Quirco device integration library: names of the device drivers the client
// registers itself.
namespace Quirco.Common.DeviceIntergration
{
    public static class KnownDeviceInterfaces
    {
        public const string FiscalConsoleEmulator = "Quirco.Fiscal.Emulator";
        public const string AbbyyPassportReader = "AbbyyPassportReader";
        public const string Arcus2CreditCardInterface = "Arcus2CreditCardInterface";
        public const string China1 = "China1";
        public const string CognitiveReader = "CognitiveReader";
        public const string CreditCardTerminalEmulator = "CreditCardTerminalEmulator";
        public const string EmulatorReader = "EmulatorReader";
        public const string FiscalAtol10 = "FiscalAtol10";
        public const string FiscalAtol2 = "FiscalAtol2";
        public const string FiscalDatecs = "FiscalDatecs";
        public const string FiscalEmpirija = "FiscalEmpirija";
        public const string FiscalEmulator = "FiscalEmulator";
        public const string FiscalHelpMicro = "FiscalHelpMicro";
        public const string FiscalHungaryQR = "FiscalHungaryQR";
        public const string FiscalIkcT82F = "FiscalIkcT82F";
        public const string FiscalIskra2 = "FiscalIskra2";
        public const string FiscalMaria = "FiscalMaria";
        public const string FiscalRti1000 = "FiscalRti1000";
        public const string FiscalShtrih2 = "FiscalShtrih2";
        public const string FiscalSzamlazz = "FiscalSzamlazz";
        public const string KeyLockAdel = "KeyLockAdel";
        public const string KeyLockBonwin = "KeyLockBonwin";
        public const string KeyLockCisa = "KeyLockCisa";
        public const string KeyLockDialock = "KeyLockDialock";
        public const string KeyLockEmulator = "KeyLockEmulator";
        public const string KeyLockEra = "KeyLockEra";
        public const string KeyLockHoist = "KeyLockHoist";
        public const string KeyLockILocks = "KeyLockILocks";
        public const string KeyLockInhova = "KeyLockInhova";
        public const string KeyLockIronLogic = "KeyLockIronLogic";
        public const string KeyLockKaba = "KeyLockKaba";
        public const string KeyLockKabaTcp = "KeyLockKabaTcp";
        public const string KeyLockLias = "KeyLockLias";
        public const string KeyLockOmnitec = "KeyLockOmnitec";
        public const string KeyLockOnity = "KeyLockOnity";
        public const string KeyLockOrbita = "KeyLockOrbita";
        public const string KeyLockQControl = "KeyLockQControl";
        public const string KeyLockRayo = "KeyLockRayo";
        public const string KeyLockRest = "KeyLockRest";
        public const string KeyLockSalto = "KeyLockSalto";
        public const string KeyLockSigur = "KeyLockSigur";
        public const string KeyLockSmartLock = "KeyLockSmartLock";
        public const string KeyLockVingCard = "KeyLockVingCard";
        public const string KeyLockVisionline = "KeyLockVisionline";
        public const string KeyLockXeeder = "KeyLockXeeder";
        public const string NfcHidRfidReader = "NfcHidRfidReader";
        public const string RegulaReader = "RegulaReader";
        public const string RegulaReader61 = "RegulaReader61";
        public const string SberbankCreditCardInterface = "SberbankCreditCardInterface";
        public const string SberbankCreditCardSbasiboInterface = "SberbankCreditCardSbasiboInterface";
        public const string TrposCreditCardInterface = "TrposCreditCardInterface";
        public const string UcsCreditCardInterface = "UcsCreditCardInterface";
    }
}
