//***************************************************************************************************************
// Tipi mancanti del collegamento con la scheda: l'interfaccia di chi riceve le risposte, lo stato della
// connessione e il tracciato dei messaggi, ricavati da chi li usa (ExgConnection.cs, Communication.cs, Form1.BoardConnection.cs)
//***************************************************************************************************************
namespace Connections
{
    //Chi pone i comandi in coda riceve le risposte qui (AnswerNotify.ThreadNotify)
    public interface CommunicationMember
    {
        void AnswerReady(ConnectionStatus st, byte Num, string s);
    }

    // Connections and Form1 name the same states in two ways. An answer is read only when Connected
    // (AnswerNotify) and kept only when IDLE (Form1.AnswerReady), and a good answer is reported as OK,
    // so those three are one value; the errors pair by meaning.
    public enum ConnectionStatus
    {
        IDLE,
        CONNECTION_OK,
        TRANSMISSION_ERROR,
        RECEIVE_ERROR,
        CHECKSUM_ERROR,
        OK = IDLE,
        Connected = IDLE,
        NotConnected = TRANSMISSION_ERROR,
        Timeout = RECEIVE_ERROR,
        Communication_Error = CHECKSUM_ERROR,
        Disconnected,
        Discarded
    }

    public static class Protocol
    {
        //Posizione dei campi nel messaggio: la lunghezza totale sta nel byte 1 (RS232_Communication), INFO = lunghezza dell'intestazione
        public enum CAMPI { START_MESSAGE, LUNGH_LO, NUM_MSG_HI, NUM_MSG_LO, TIPO_MSG, LUNGH_HI, INFO }

        public enum MESSAGGIO_IN_DATA : byte { Request }
    }

    //Il byte di stato della risposta e' il numero del comando: Form1.AnswerReady lo usa per trovare il comando evaso
    public enum COMUNIC { StatusByte = (int)Protocol.CAMPI.NUM_MSG_LO }
}
