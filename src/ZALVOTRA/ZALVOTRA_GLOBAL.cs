namespace ZALVOTRA
{
    public static class ZALVOTRA_GLOBAL
    {
        // No SQL Server database is named in the code and nothing opens Form1.conn, so it gets no server.
        public const string CONNECTION_STRING = "";
    }
}
