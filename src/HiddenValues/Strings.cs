// Stand-in for named values whose table is not in the repository; they are not decoded.
// Each named string member holds its own name (README, "Hidden values").
public static class Strings
{
    public static readonly string UNIT = nameof(UNIT);
    public static readonly string CHECK_OK = nameof(CHECK_OK);
    public static readonly string RANGE_SEPARATOR = nameof(RANGE_SEPARATOR);
    public static readonly string PASS = nameof(PASS);
    public static readonly string NOT_PASS = nameof(NOT_PASS);
    public static readonly string FLOW_UNIT = nameof(FLOW_UNIT);
    public static readonly string FINAL_RESULT = nameof(FINAL_RESULT);
    public static readonly string CODING_D = nameof(CODING_D);
    public static readonly string CODING_D1 = nameof(CODING_D1);
    public static readonly string TEST_STEP = nameof(TEST_STEP);
    public static readonly string TEST_STARTED = nameof(TEST_STARTED);
    public static readonly string TEST_INJECTOR = nameof(TEST_INJECTOR);
    public static readonly string RANGE_PREFIX = nameof(RANGE_PREFIX);
    public static readonly string CORRECTION_STEP = nameof(CORRECTION_STEP);
    public static readonly string MACHINE_WITHOUT_SENSOR = nameof(MACHINE_WITHOUT_SENSOR);
    public static readonly string OPENING_TIME_HIDDEN = nameof(OPENING_TIME_HIDDEN);
    public static readonly string PERCENT = nameof(PERCENT);
    public static readonly string PRESSURE_ERROR = nameof(PRESSURE_ERROR);
    public static readonly string MinimumRamp = nameof(MinimumRamp);
    public static readonly string Warning = nameof(Warning);
    public static readonly string NoPressureSensorMessage = nameof(NoPressureSensorMessage);
    public static readonly string NoTermoregulationMessage = nameof(NoTermoregulationMessage);
    public static readonly string BoschInjectorProtectionMessage = nameof(BoschInjectorProtectionMessage);
    public static readonly string FreeTestInjectorProtectionMessage = nameof(FreeTestInjectorProtectionMessage);
}
