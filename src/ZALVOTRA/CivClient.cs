using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ZALVOTRA
{
    /// <summary>
    /// Client of the CIV coding server (BoardSetting.ip_addr and port). A request is the XML of one
    /// CivProtocolData sent over TCP, after which the client closes its sending side; the answer is
    /// the XML of one CivProtocolDataResult. command carries the request name and the bench serial,
    /// separated by a space. A failed exchange gives an empty answer.
    /// </summary>
    public static class CivClient
    {
        private static string serverIp;
        private static int serverPort;
        private static trgdata lastTarget;

        public static bool TrySetServer(string ip, int port)
        {
            IPAddress address;
            serverIp = ip;
            serverPort = port;
            return IPAddress.TryParse(ip, out address) && port > IPEndPoint.MinPort && port <= IPEndPoint.MaxPort;
        }

        public static string SendCheckedCommand(string serial, string code)
        {
            return Send("CHECK", serial, new CivProtocolData { code = code }).command;
        }

        public static c_result SendTargetCommand(string serial, trgdata target, civdata[] points, civfam family, int rt)
        {
            return Send("TARGET", serial, new CivProtocolData { my_trg = target, civdata_inj = points, currfam = family, rt = rt }).data;
        }

        public static string SendInjection(string serial, string code, civfam family, civdata[] points, int rt)
        {
            CivProtocolDataResult result = Send("INJECTION", serial, new CivProtocolData { code = code, civdata_inj = points, currfam = family, rt = rt });
            lastTarget = result.trg_res;
            return result.command;
        }

        public static trgdata GetLastTarget()
        {
            return lastTarget;
        }

        private static CivProtocolDataResult Send(string command, string serial, CivProtocolData request)
        {
            request.command = command + " " + serial;
            try
            {
                using (TcpClient client = new TcpClient(serverIp, serverPort))
                {
                    NetworkStream stream = client.GetStream();
                    byte[] bytes = Encoding.UTF8.GetBytes(Util.SerializeObject(request));
                    stream.Write(bytes, 0, bytes.Length);
                    client.Client.Shutdown(SocketShutdown.Send);
                    return (CivProtocolDataResult)Util.DeserializeObject<CivProtocolDataResult>(new StreamReader(stream, Encoding.UTF8).ReadToEnd());
                }
            }
            catch (Exception)
            {
                return default(CivProtocolDataResult);
            }
        }
    }
}
