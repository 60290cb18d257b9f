namespace Conversions
{
    /// <summary>
    /// Stored as a byte and numbered from 0 in declaration order, as are the other enums in this
    /// file; reordering members changes every stored value after the move.
    /// </summary>
    public enum PumpEquipment : byte
    {
        NO_REGULATOR,       // Bomba sem regulador
        THIRD_ELEMENT_SWITCH,      // Bomba equipada com regulador no terceiro elemento
        ONE_REGULATOR,      // Bomba equipada com um regulador (desengate)
        TWO_REGULATORS,     // Bomba equipada com dois reguladores (3o elemento e desengate)
        CP2_PUMP,           // Bomba CP2
    }

    public enum PumpDirection : byte
    {
        RIGHT,
        LEFT,
    }

    public enum PressureControl : byte
    {
        WITH_DRVR_AND_DRVP,   // Bomba com controle de pressão e injetor com defasagem
        ONLY_WITH_DRVR,       // Bomba só com controle de pressão
    }
    public enum RegulatorType : byte
    {
        NORMALLY_OPEN,       // regulador tipo NA (Normalemente acionado)
        NORMALLY_CLOSE,      // regulador tipo NF (Normalmente fechado)
    }

}
