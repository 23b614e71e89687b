using System;
using System.Diagnostics;

namespace PartitionScan.Utilities
{
    /// <summary>
    /// Estimates the time left from the elapsed time and the progress reached.
    /// </summary>
    public class RemainingTime
    {
        public event Action<TimeSpan> RemainingTimeChanged;

        private readonly Stopwatch _stopwatch = new Stopwatch();

        public void Start()
        {
            _stopwatch.Restart();
        }

        public void Stop()
        {
            _stopwatch.Stop();
        }

        public void Update(double progress)
        {
            if (progress <= 0 || !_stopwatch.IsRunning) return;
            var elapsed = _stopwatch.Elapsed.TotalSeconds;
            RemainingTimeChanged?.Invoke(TimeSpan.FromSeconds(Math.Max(0, elapsed / progress - elapsed)));
        }
    }
}
