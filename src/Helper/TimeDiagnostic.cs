using System.Diagnostics;

namespace SidusisCoverage.Helper
{
    /// <summary>
    /// Times an operation from its creation; Stop() gives the elapsed time as text for the log.
    /// </summary>
    public class TimeDiagnostic
    {
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();

        public string Stop()
        {
            stopwatch.Stop();
            return $"czas: {stopwatch.Elapsed:hh\\:mm\\:ss\\.fff}";
        }
    }
}
