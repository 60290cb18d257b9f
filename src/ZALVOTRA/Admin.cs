using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using log4net;
using System.Drawing.Printing;
using System.Management;
using System.Xml.Serialization;
using Conversions;

namespace ZALVOTRA
{
    #region BoschTestsNames

    /// <summary>
    /// Nombres de las pruebas de bomba
    /// </summary>
    public enum BoschTestsNames
    {
        /// <summary>
        /// NONE is -1, so EM is 0 and each later test counts up by one; inserting a member
        /// renumbers every test after it. default(BoschTestsNames) is EM, not NONE, so an unset
        /// field reads as EM.
        /// </summary>
        NONE = -1,

        /// <summary>
        /// Prueba con medición de volumen y tiempo de medición de la avance de la bomba
        /// </summary>
        EM,

        /// <summary>
        /// Prueba de fuga en la válvula
        /// </summary>
        LL,

        /// <summary>
        /// Prueba que verifica las curvas de regulación de presión de la bomba
        /// </summary>
        VL,

        /// <summary>
        /// Prueba que mediante un volumen de referencia que verique las curvas de regulación de presión de la bomba
        /// </summary>
        VE,

        /// <summary>
        /// Prueba que mide el volumen generado cada N revoluciones de la bomba
        /// </summary>
        VE2,

        /// <summary>
        /// Prueba de coeficiente de avance de la bomba (Realizada en el último 120 grados del eje de la bomba)
        /// </summary>
        KEM,

        /// <summary>
        /// Prueba que mide el volumen generado cada N revoluciones de la bomba con los datos de regulación de presión
        /// </summary>
        VE3,

        /// <summary>
        /// Prueba de Indice de Stato de Succión válida para bomba radial
        /// </summary>
        ISA,

        /// <summary>
        /// Prueba de parámetros constantes de control de inyectores utilizado para bomba radial
        /// </summary>
        TP4,

        /// <summary>
        /// Prueba de parámetros constantes de control de inyectores utilizado para bomba radial
        /// </summary>
        TP2,

        /// <summary>
        /// Prueba de parámetros constantes de control de inyectores utilizado para bomba radial
        ///  utilizado para código : 9913
        /// </summary>
        TP6,

        /// <summary>
        /// Prueba de parámetros constantes de control de inyectores utilizado para bomba radial
        ///  utilizado para código : 9933
        /// </summary>
        TP7
    }

    #endregion

    #region ZALVOTRA_Specs

    /// <summary>
    /// Estructura de datos de la bomba y de los Inyectores
    /// </summary>
    public struct civdata
    {
        /// <summary>
        /// Punto de medición de presión de la bomba
        /// </summary>
        public int press;

        /// <summary>
        /// Tiempo de accionamiento de la electroválvula para la cantidad de inyección indicada
        /// </summary>
        public float ET;

        /// <summary>
        /// Cantidad de inyección indicada
        /// </summary>
        public float Qinj;
    }

    /// <summary>
    /// Estructura de datos familiar de la inyectores
    /// </summary>
    public struct civfam
    {
        /// <summary>
        /// Cantidad de inyección en mg para la familia CP3 y condición limite inferior 800bar
        /// </summary>
        public float Q1P3;

        /// <summary>
        /// Cantidad de inyección en mg para la familia CP3 y condición limite inferior 1600bar
        /// </summary>
        public float Q2P3;

        /// <summary>
        /// Cantidad de inyección en mg para la familia CP3 y condición limite Superior 1600bar
        /// </summary>
        public float Q3P3;

        /// <summary>
        /// Cantidad de inyección en mg para la familia CP3 y condición limite Superior 2000bar
        /// </summary>
        public float Q4P3;

        /// <summary>
        /// Delta de cantidad de inyección en mg entre Cil1 a Cil4;
        /// </summary>
        public float dQP3;

        /// <summary>
        /// Cantidad de inyección en mg para la familia CP4 y condición limite inferior 800bar
        /// </summary>
        public float Q1P4;

        /// <summary>
        /// Cantidad de inyección en mg para la familia CP4 y condición limite inferior 1600bar
        /// </summary>
        public float Q2P4;

        /// <summary>
        /// Cantidad de inyección en mg para la familia CP4 y condición limite Superior 1600bar
        /// </summary>
        public float Q3P4;

        /// <summary>
        /// Cantidad de inyección en mg para la familia CP4 y condición limite Superior 2000bar
        /// </summary>
        public float Q4P4;

        /// <summary>
        /// Cantidad de inyección en mg pata test de Cortadura para la familia CP4 y condición limite Superior 2000bar
        /// </summary>
        public float SLQminP4;

        /// <summary>
        /// Cantidad de inyección en mg pata test de Cortadura para la familia CP4 y condición limite Superior 2000bar
        /// </summary>
        public float SLQmaxP4;

        /// <summary>
        /// Cantidad de flujo en mg pata test de Cortadura para la familia CP3 y/o CP4 y condición limite Superior 2000bar
        /// </summary>
        public float Qflp;

        /// <summary>
        /// Cantidad de inyección en mg para la familia CPN y condición limite inferior 800bar
        /// </summary>
        public float Q1P5;

        /// <summary>
        /// Cantidad de inyección en mg para la familia CPN y condición limite inferior 1600bar
        /// </summary>
        public float Q2P5;

        /// <summary>
        /// Cantidad de inyección en mg para la familia CPN y condición limite Superior 1600bar
        /// </summary>
        public float Q3P5;

        /// <summary>
        /// Cantidad de inyección en mg para la familia CPN y condición limite Superior 2000bar
        /// </summary>
        public float Q4P5;

        /// <summary>
        /// Cantidad de inyección en mg pata test de Cortadura para la familia CPN y condición limite Superior 2000bar
        /// </summary>
        public float SLQminP5;

        /// <summary>
        /// Cantidad de inyección en mg pata test de Cortadura para la familia CPN y condición limite Superior 2000bar
        /// </summary>
        public float SLQmaxP5;

        /// <summary>
        /// Punto de medición para CP4
        /// </summary>
        public int P4;

        /// <summary>
        /// Punto de medición para CPN
        /// </summary>
        public int P5;
    }

    /// <summary>
    /// Estructura de datos de cilindros para tipo central
    /// </summary>
    public struct trgdata
    {
        /// <summary>
        /// Revisión del archivo trg
        /// </summary>
        public int rt;

        /// <summary>
        /// Inyector Central - Cantidad de inyección en mg en la primera presión seleccionada, para inyectores CPN
        /// </summary>
        public float xvalue_0;

        /// <summary>
        /// Inyector Central - Cantidad de inyección en mg en la segunda presión seleccionada, para inyectores CPN
        /// </summary>
        public float xvalue_50;

        /// <summary>
        /// Inyector Central - Datos de presiones de inyección ensayada, , para inyectores CPN
        /// </summary>
        public List<civdata> data800;

        /// <summary>
        /// Inyector Central - Datos de presiones de inyección ensayada, , para inyectores CPN
        /// </summary>
        public List<civdata> data1600;

        /// <summary>
        /// Inyector Central - Datos de presiones de inyección ensayada, , para inyectores CPN
        /// </summary>
        public List<civdata> data2000;
    }

    /// <summary>
    /// Secuencia de datos de calibración de inyectores que se envían para los CODE
    /// </summary>
    public struct GenCodeData
    {
        /// <summary>
        /// Numero de serie del inyector a ser verificado
        /// </summary>
        public string serial;

        /// <summary>
        /// Revisión del archivo trg
        /// </summary>
        public int rt;

        /// <summary>
        /// Familia del inyector a verificar
        /// </summary>
        public civfam civfam_data;

        /// <summary>
        /// Punto de medición del inyector a verificar
        /// </summary>
        public List<civdata> datapoints;

        /// <summary>
        /// Datos adicionales del inyector para cilindros centrales
        /// </summary>
        public trgdata datatrg;
    }

    /// <summary>
    /// Secuencia de datos de calibración de inyectores que se envían para los CODE
    /// </summary>
    public struct GenTrgData
    {
        /// <summary>
        /// Numero de serie del inyector a ser verificado
        /// </summary>
        public string serial;

        /// <summary>
        /// Codigo de fabricante del inyector a ser verificado
        /// </summary>
        public string or_code;

        /// <summary>
        /// Revisión del archivo trg
        /// </summary>
        public int rt;

        /// <summary>
        /// Familia del inyector a verificar
        /// </summary>
        public civfam civfam_data;

        /// <summary>
        /// Punto de medición del inyector a verificar
        /// </summary>
        public List<civdata> datapoints;
    }

    #endregion

    #region Enums

    /// <summary>
    /// Members take 0 to 5 in declaration order, which puts Fatal (3) below Error (4), so comparing
    /// values does not rank by severity.
    /// </summary>
    internal enum AppenderType
    {
        Debug,
        Info,
        Warn,
        Fatal,
        Error,
        All,
        // Names AppLog.CreateAppender uses, each with the level it gives
        INFO = Info,
        DEBUG = Debug,
        WARNING = Warn,
        ALERT = Fatal,
        ERROR = Error
    }

    /// <summary>
    /// Values are explicit, so adding a member shifts nothing, but C# accepts duplicate enum values
    /// without complaint, so a new message needs an unused number. No member is 0, so
    /// default(IdThMessage) matches no message.
    /// </summary>
    public enum IdThMessage
    {
        /// <summary>
        /// Evento de inicio del AppMainForm
        /// </summary>
        START_APP = 1000,   // evento Timer de inicio
        /// <summary>
        /// Tiempo de espera de respuesta del tablero excedido durante la comunicción con el tablero.
        /// </summary>
        TIMEOUT_APP = 1001,    // error por timeout que es provocado por el timer del formulario principal

        BOARD_RESPONSE = 1002,    // respuesta del tablero

        MANUAL_TEST_REQUEST = 1003,    // solicitud de inicio de prueba manual

        STOP_REQUEST = 1004,    // solicitud de paro 

        ADJUST_SA = 1005,    // solicitud de ajuste del sensor de ángulo (sólo prueba manual)

        ANAL_REQUEST = 1006,    // solicitud de inicio de análisis manual de las curvas de presión y corriente de férrea o campana

        AUTO_REQUEST = 1007,    // solicitud de inicio de prueba automática

        END_AUTOTEST = 1008,    // Evento de fin de prueba automatico

        INJECTION_REQUEST = 1009, // Evento de fin de presionado del botón Inyección

        SEND_TO_BOARD = 2000, // Evento del Timer para envío de secuencia de prueba (SP)

        RELOAD_CALIBRATION = 2001,

        /// <summary>
        /// Placed well away from the 1000 and 2000 ranges, so adding members to either group does
        /// not collide with the exit message.
        /// </summary>
        TH_EXIT = 9999,
    }

    /// <summary>
    /// NOT_ASSIGNED is 0, so a new field or default value reads as not assigned until a status is
    /// set.
    /// </summary>
    public enum ConnectionStatusPulser
    {
        NOT_ASSIGNED,
        CONNECTION_OK,
        TX_ERROR,
        RX_ERROR,
        // The bus (BusConnection), the board wrapper (PulserBoard) and Form1 name these states their
        // own way: an answer (WriteDataCorrect) is OK for Form1's indicator, and both bus errors turn it red.
        None = NOT_ASSIGNED,
        WriteDataCorrect = CONNECTION_OK,
        OK = CONNECTION_OK,
        CONNECTED = CONNECTION_OK,
        WriteDataError = TX_ERROR,
        OPEN = TX_ERROR,
        ResponseTimeout = RX_ERROR,
        RT_LESS_THRESHOLD = RX_ERROR,
        NOT_CONNECTED,
        CONNECTING
    }

    /// <summary>
    /// Numbering starts at 1, so default(ThName), which is 0, names no thread and an unset field
    /// differs from every real thread.
    /// </summary>
    public enum ThName
    {
        /// <summary>
        /// Nombre del Thread principal de la aplicación
        /// </summary>
        THREAD_MAINAPP = 1,

        /// <summary>
        /// Nombre del Thread de administración de tablero
        /// </summary>
        THREAD_MANAG_BOARD = 2,

        /// <summary>
        /// Nombre del Thread de administración de la prueba del banco
        /// </summary>
        THREAD_TEST_INJ = 3,

        /// <summary>
        /// Nombre del Thread de administración de la prueba de Free rotation
        /// </summary>
        THREAD_UI_TEST_FREE = 4,
    }

    /// <summary>
    /// Byte-backed with COIL as 0 and so the default; any byte can still be cast in, and values
    /// other than 0 and 1 are not rejected.
    /// </summary>
    public enum InjectorType : byte
    {
        COIL,
        PIEZO
    }

    /// <summary>
    /// DIRECT_AND_BACK_FLOW is 2, a value of its own and not DIRECT | BACK_FLOW (0 | 1 gives 1), so
    /// test it by equality and never as bit flags.
    /// </summary>
    public enum MeasurementType : byte
    {
        DIRECT,              // medição de vazão direta (vazão de injeção)
        BACK_FLOW,           // medição de vazão de retorno
        DIRECT_AND_BACK_FLOW // medição de vazão direta e retorno
    }

    /// <summary>
    /// Resultado de la validación del código del inyector
    /// </summary>
    public struct c_result
    {
        /// <summary>
        /// Estado de la validación del código del inyector
        /// </summary>
        public bool result;

        /// <summary>
        /// Código de Razón si el código detectado no es válido
        /// </summary>
        public byte reason;

        /// <summary>
        /// Valor combinado del código del inyector
        /// </summary>
        public int rt_value;

        /// <summary>
        /// @"{rt:00}\{reason}" // RT, RESULT; Mensaje con el resultado final del test del inyector
        /// </summary>
        public string code;
    }

    /// <summary>
    /// NONE is 0, so a default Equipment value means no profile is selected.
    /// </summary>
    public enum Equipment
    {
        /// <summary>
        /// Sin ningún perfil seleccionado
        /// </summary>
        NONE,

        /// <summary>
        /// Kit de calibración del inyector BPW
        /// </summary>
        G3P_KIT
    }

    /// <summary>
    /// NO_CODING is -1, so TYPE_n equals n, e.g. TYPE_3 is 3. default(EncodingType) is TYPE_0, not
    /// NO_CODING, so an unset field reads as TYPE_0.
    /// </summary>
    public enum EncodingType
    {
        NO_CODING = -1,
        TYPE_0,
        TYPE_1,
        TYPE_2,
        TYPE_3,
        TYPE_4,
        TYPE_5,
        TYPE_6,
        TYPE_7
    }

    #endregion

    #region Protocol

    /// <summary>
    /// Assigning this struct copies its fields, but civdata_inj and the lists inside my_trg are
    /// references, so both copies share the same array and lists, and element changes made through
    /// one show in the other.
    /// </summary>
    public struct CivProtocolData
    {
        public string command;

        public string code;

        /// <summary>
        /// Its data800, data1600 and data2000 lists are null in a default instance until assigned.
        /// </summary>
        public trgdata my_trg;

        /// <summary>
        /// Null in a default instance; an array has fixed length, unlike the List-based datapoints
        /// in GenCodeData.
        /// </summary>
        public civdata[] civdata_inj;

        public civfam currfam;

        public int rt;
    }

    /// <summary>
    /// Copies of this struct share the lists inside trg_res, just as CivProtocolData copies share
    /// theirs.
    /// </summary>
    public struct CivProtocolDataResult
    {
        public string command;

        /// <summary>
        /// In a default instance result is false, reason is 0 and code is null, the same result
        /// flag as a rejected code.
        /// </summary>
        public c_result data;

        public trgdata trg_res;
    }

    #endregion

}
