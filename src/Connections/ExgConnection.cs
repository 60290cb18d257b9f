using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Windows.Forms;
using ZALVOTRA;
using log4net;

//***************************************************************************************************************
// Gestione del passaggio dei messaggi da una connessione all'altra
//***************************************************************************************************************
namespace Connections
{
    //Classe che rappresenta la richiesta di notifica di avvenuta ricezione
    public class AnswerNotify
    {
        CommunicationMember cm;
        byte[] Buffer;
        Connections.ConnectionStatus cs;

        public AnswerNotify(CommunicationMember Rec, ConnectionStatus s, int NumBytes, byte[] mess)
        {
            Buffer=null;
            cs = s;
            cm = Rec;
            // With NumBytes at 0, Buffer stays null and nothing is copied from mess.
            if (NumBytes != 0)
            {
                Buffer = new byte[NumBytes];
                Array.Copy(mess, Buffer, NumBytes);
            }
        }

        //Eseguita nel thread della richiesta
        public void ThreadNotify()
        {
            byte StatoRx=0;
            string Risposta=null;
            // When the link is not Connected, the member receives status byte 0 and a null answer.
            // The answer text runs from INFO to the end of the copied bytes.
            if (cs == ConnectionStatus.Connected)
            {
                StatoRx = Buffer[(int)COMUNIC.StatusByte];
                Risposta = System.Text.Encoding.ASCII.GetString(Buffer, (int)Protocol.CAMPI.INFO, Buffer.Length - (int)Protocol.CAMPI.INFO);
            }
            cm.AnswerReady(cs, StatoRx, Risposta);
        }

    }

    public class StatusChandedEventArgs : EventArgs { public ConnectionStatus NewStatus;
                                             public StatusChandedEventArgs(ConnectionStatus st) {NewStatus=st;} }

    public abstract class Communication
    {
        public delegate void StatusChangedEventHandler(object Sender, StatusChandedEventArgs e);

        //Struttura usata per accedere ai dati alle variabili del comando inviato
        public struct comando_inviato
        {
            public string tx;   //Nome variabile trasmessa
            public string rx;   //Risposta
            public bool evaso;  //Il comando è stato passato allarecive
            public int Num;     //Conta il numero di invii successivi
        }

        //Strutture dati usate per osservare lo stato delle comunicazioni
        public comando_inviato [] dati_comando_ciclico=new comando_inviato[128];
        public comando_inviato [] dati_comando_oneshot=new comando_inviato[128];

        //Classe che contiene il tipo di dato da mettere nella coda dei messaggi in trasmissione
        protected class TxElement
        {
            public byte[] TxCommand;
            public CommunicationMember SenderReference;

            public TxElement(byte[] C, CommunicationMember M) { TxCommand = C; SenderReference = M;}

        }

        Queue<TxElement> CommandQueue;              //Coda dei comandi
        List<TxElement> CyclicCommandQueue;         //Lista dei comandi ciclicamente inviati
        int ProgCm;                                 //Progressivo dei comandi non ciclici
        int ProgList;                               //Progressivo a scorrimento della lista cicliclica trasmessa
        int Prog;                                   //Progressivo dei messaggi in trasmissione
        Connections.ConnectionStatus CS;            //Stato della connessione
       

        public event StatusChangedEventHandler StatusChanged;

        public abstract void Connect();
        public abstract void Disconnect();

        protected virtual void OnStatusChanged(StatusChandedEventArgs e)
        {
            if (StatusChanged!=null) StatusChanged(this, e);
        }


        /// <summary>
        /// The event is raised only on a real change. Since the initial state is Disconnected, a
        /// first Disconnected report raises nothing.
        /// </summary>
        protected void RefreshSatus(ConnectionStatus cs)
        {
            if (cs != CS)
            {
                CS = cs;
                OnStatusChanged(new Connections.StatusChandedEventArgs(cs));
            }
        }

        public Communication()
        {
            CommandQueue= new Queue<TxElement>();       //Coda dei comandi
            CyclicCommandQueue = new List<TxElement>();
            ProgCm = 0;
            ProgList = 0;
            Prog = 0;
            CS = Connections.ConnectionStatus.Disconnected; 
        }



        //Estrazione di un comando
        protected bool GetCommand(out TxElement DataToTransmit)
        {
            bool all_ret;

            // The one-shot queue always has priority. Cyclic commands are sent only while no
            // one-shot command is waiting.
            if (CommandQueue.Count>0)
            {
                lock (((System.Collections.ICollection)CommandQueue).SyncRoot)
                {
                    //Estrae il comando da inviare dalla coda
                    DataToTransmit = CommandQueue.Dequeue();

                    //Carica i nuovi campi di gestione presenti nella request
                    // The number of the last command queued, the one before ProgCm on the 0-127 counter.
                    int number = (ProgCm + 127) % 128;
                    dati_comando_oneshot[number % 10].Num = number;
                    dati_comando_oneshot[number % 10].evaso = false;
                    // The stored text leaves out the header and the trailing checksum byte,
                    // keeping only the command as it was given.
                    dati_comando_oneshot[number % 10].tx=System.Text.Encoding.ASCII.GetString(DataToTransmit.TxCommand,(Int32)Protocol.CAMPI.INFO,DataToTransmit.TxCommand.Length- (Int32)Protocol.CAMPI.INFO - 1);
                    all_ret = true;
                }
            }
            else
            {
                //Sequenzialmente invia i comandi della lista comandi in trasmissione ciclica (lock sulla variabile per garantire la consustenza dei dati)
                if (CyclicCommandQueue.Count>0 )
                {
                    lock (((System.Collections.ICollection)CyclicCommandQueue).SyncRoot)
                    {
                        // The index is reduced before each use, so removing cyclic entries cannot
                        // push it past the end. With 3 entries and ProgList at 3, the next send
                        // restarts at entry 0.
                        ProgList = ProgList % CyclicCommandQueue.Count;
                        DataToTransmit = CyclicCommandQueue[ProgList++];
                        //Carica i nuovi campi di gestione presenti nella request
                        dati_comando_ciclico[ProgList - 1].Num = ProgList-1;
                        dati_comando_ciclico[ProgList - 1].evaso = false;
                        dati_comando_ciclico[ProgList - 1].tx = System.Text.Encoding.ASCII.GetString(DataToTransmit.TxCommand, (Int32)Protocol.CAMPI.INFO, DataToTransmit.TxCommand.Length - (Int32)Protocol.CAMPI.INFO - 1);;
                        all_ret = true;
                    }
                }
                else
                {
                    // When both queues are empty, the caller gets false and an element whose
                    // command and sender are null.
                    DataToTransmit= new TxElement(null,null);
                    return (false);
                }

            }

            return (all_ret);
        }

        //Imposta un comando in trasmissione ciclica e ne restituisce l'identificativo
        public object SetCyclicalCommand(string Command, CommunicationMember Member)
        {
            int CommLen,z,CheckSumPos,CheckSum;
            byte[] AsciiCommand;
            TxElement Elemento;

            // Characters outside ASCII are encoded as '?', so they do not round-trip.
            AsciiCommand = System.Text.Encoding.ASCII.GetBytes(Command);
            // Frame layout is the header up to INFO, then the ASCII command, then one checksum
            // byte. A 5-character command gives 5 + INFO + 1 bytes.
            CommLen= AsciiCommand.Length + 1 + (Int32)Protocol.CAMPI.INFO;
            byte[] TxDataArray = new byte[CommLen];

            TxDataArray[(Int32)Protocol.CAMPI.START_MESSAGE] = (byte)Protocol.MESSAGGIO_IN_DATA.Request;
            TxDataArray[(Int32)Protocol.CAMPI.NUM_MSG_HI]=(byte)'F';
            lock(((System.Collections.ICollection)CommandQueue).SyncRoot)
            {
                TxDataArray[(Int32)Protocol.CAMPI.NUM_MSG_LO] = (byte)Prog;
                Prog = (Prog+1) %128;
            }
            TxDataArray[(Int32)Protocol.CAMPI.TIPO_MSG]=(byte)'B';
            TxDataArray[(Int32)Protocol.CAMPI.LUNGH_HI]=(byte)'0';
            TxDataArray[(Int32)Protocol.CAMPI.LUNGH_LO]=(byte)CommLen;
            Array.Copy(AsciiCommand, 0 , TxDataArray, (Int32)Protocol.CAMPI.INFO , AsciiCommand.Length );

            CheckSum =0;
            CheckSumPos = CommLen - 1;

            //Calcolo del checksum, considerando tutti i bytes prima della posizione del checksum
            for(z = 0;z < CheckSumPos; z++) CheckSum ^= TxDataArray[z];

            TxDataArray[CheckSumPos] = (byte)CheckSum;
            Elemento = new TxElement(TxDataArray, Member);

            //Aggiunge la stringa ripetitiva in coda
            lock (((System.Collections.ICollection)CyclicCommandQueue).SyncRoot)
            {
                CyclicCommandQueue.Add(Elemento);
            }
            // The element itself is the handle. RemoveCyclicalCommand matches it by reference, so
            // it needs this same object.
            return (Elemento);   //Restituisce l'handle dell'elemento appena aggiunto
            
        }

        //Elimina un comando dalla lista ciclica dei comandi
        public bool RemoveCyclicalCommand(object CommandId)
        {
            bool rit;
            lock (((System.Collections.ICollection)CyclicCommandQueue).SyncRoot)
            {
                // The handle is cast back to TxElement, so passing any other type throws. An
                // element already removed just gives false.
                rit = CyclicCommandQueue.Remove((TxElement)CommandId);
            }
            return (rit);
        }

        //Cancella il buffer dei comandi
        public void ClearCyclicalBuffer()
        {
            CyclicCommandQueue.Clear();
        }

        //Pone un comando in coda
        public void SetOnRequestCommand( string Command, CommunicationMember Member)
        {
            int CommLen,z,CheckSumPos,CheckSum;
            byte[] AsciiCommand;
            TxElement Elemento;

            AsciiCommand = System.Text.Encoding.ASCII.GetBytes(Command);
            CommLen= AsciiCommand.Length + 1 + (Int32)Protocol.CAMPI.INFO;
            byte[] TxDataArray = new byte[CommLen];

            TxDataArray[(Int32)Protocol.CAMPI.START_MESSAGE] = (byte)Protocol.MESSAGGIO_IN_DATA.Request;
            TxDataArray[(Int32)Protocol.CAMPI.NUM_MSG_HI]=(byte)'F';
            lock(((System.Collections.ICollection)CommandQueue).SyncRoot)
            {
                TxDataArray[(Int32)Protocol.CAMPI.NUM_MSG_LO] = (byte)ProgCm;
                ProgCm = (ProgCm+1) %128;
            }
            // 'S' marks one-shot frames and 'B' marks cyclic ones. Apart from that and the counter
            // source, the two builders produce the same layout.
            TxDataArray[(Int32)Protocol.CAMPI.TIPO_MSG]=(byte)'S';
            TxDataArray[(Int32)Protocol.CAMPI.LUNGH_HI]=(byte)'0';
            TxDataArray[(Int32)Protocol.CAMPI.LUNGH_LO]=(byte)CommLen;
            Array.Copy(AsciiCommand, 0 , TxDataArray, (Int32)Protocol.CAMPI.INFO , AsciiCommand.Length );

            CheckSum =0;
            CheckSumPos = CommLen - 1;

            //Calcolo del checksum, considerando tutti i bytes prima della posizione del checksum
            for(z = 0;z < CheckSumPos; z++) CheckSum ^= TxDataArray[z];

            TxDataArray[CheckSumPos] = (byte)CheckSum;
            Elemento = new TxElement(TxDataArray, Member);

            //Aggiunge il nuovo elemento alla coda
            lock (((System.Collections.ICollection)CommandQueue).SyncRoot)
            {
                CommandQueue.Enqueue(Elemento);
            }
            return ;
            
        }


    }
}
