/*
 * Gets today's date from a public time server over TCP port 13 and drops the time of day. Any
 * connection or parsing failure is rethrown as one exception that keeps the cause.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;

namespace SidusisCoverage.Helper
{
    public class DateTimeHelper
    {
        public DateTime TimeServer()
        {
            try
            {
                TcpClient tcpClient = new TcpClient("time.nist.gov", 13);
                using (var reader = new StreamReader(tcpClient.GetStream()))
                {
                    var concats = reader.ReadToEnd();
                    // Takes 17 characters from index 7 of the reply, the exact length of the
                    // pattern parsed next.
                    string date = concats.Substring(7, 17);
                    // AssumeUniversal reads the text as UTC and returns it converted to local
                    // time, so Date yields the local calendar date.
                    DateTime timeServer = DateTime.ParseExact(date, "yy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).Date;
                    return timeServer;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd weryfikacji czasu", ex);
            }
        }
    }
}
