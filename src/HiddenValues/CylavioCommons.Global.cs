// Stand-in for named strings whose table is not in the repository; they are not decoded.
// Each named string member holds its own name (README, "Hidden values").
namespace CylavioCommons.Global
{
    public static class Strings
    {
        public static readonly string Variable_ATTENZIONE_449 = nameof(Variable_ATTENZIONE_449);
        public static readonly string Variable_FALSE_973_4 = nameof(Variable_FALSE_973_4);
        public static readonly string Variable_Semiciclo_960 = nameof(Variable_Semiciclo_960);
        public static readonly string Variable_Sviluppatore_478_2 = nameof(Variable_Sviluppatore_478_2);
        public static readonly string Variable_Tempo_Chiusura_639_2 = nameof(Variable_Tempo_Chiusura_639_2);
    }

    public static class StringsIdGrid
    {
        public static readonly string Database = nameof(Database);
        public static readonly string Inj = nameof(Inj);
    }

    public static class StringsOldVersion
    {
        public static readonly string No = nameof(No);
    }

    public static class Strings_Abgleich_MEP
    {
        public static readonly string Variable__rpm_20 = nameof(Variable__rpm_20);
    }

    public static class Strings_Form1
    {
        public static readonly string TEST_AUTOMATICI_DENSO_Freccia_515 = nameof(TEST_AUTOMATICI_DENSO_Freccia_515);
        public static readonly string Variable_DENSO = nameof(Variable_DENSO);
        public static readonly string Variable_INACTIVE = nameof(Variable_INACTIVE);
        public static readonly string Variable_PWM100 = nameof(Variable_PWM100);
        public static readonly string Variable_TEST_AUTOMATICI_DENSO = nameof(Variable_TEST_AUTOMATICI_DENSO);
    }

    public static class Strings_FormAdAttuatoreS
    {
        public static readonly string Variable_insectidin_663 = nameof(Variable_insectidin_663);
    }

    public static class Strings_FormTestIniettore
    {
        public static readonly string Variable_ATTENZIONE = nameof(Variable_ATTENZIONE);
        public static readonly string Variable_CRO = nameof(Variable_CRO);
        public static readonly string Variable_FALSE = nameof(Variable_FALSE);
        public static readonly string Variable_FALSE_1170 = nameof(Variable_FALSE_1170);
        public static readonly string Variable_FALSE_1176 = nameof(Variable_FALSE_1176);
        public static readonly string Variable_FALSE_1182 = nameof(Variable_FALSE_1182);
        public static readonly string Variable_FALSE_1188 = nameof(Variable_FALSE_1188);
        public static readonly string Variable_FALSE_1194 = nameof(Variable_FALSE_1194);
        public static readonly string Variable_FALSE_1200 = nameof(Variable_FALSE_1200);
        public static readonly string Variable_FALSE_323 = nameof(Variable_FALSE_323);
        public static readonly string Variable_Zoom2_473 = nameof(Variable_Zoom2_473);
        public static readonly string Variable_minus170 = nameof(Variable_minus170);
        public static readonly string Variable_minus230 = nameof(Variable_minus230);
    }

    public static class Strings_Rmx_Is_Nefron
    {
        public static readonly string Variable_Controllo_670 = nameof(Variable_Controllo_670);
    }

    public static class Strings_Taratura_Diesel
    {
        public static readonly string Variable_ATTENZIONE_1080 = nameof(Variable_ATTENZIONE_1080);
    }

    public static class Strings_Taratura_Diesel_B0_B1_BC_B2
    {
        public static readonly string Variable_Trafilam_445 = nameof(Variable_Trafilam_445);
    }
}
