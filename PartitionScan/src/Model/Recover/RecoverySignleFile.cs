/*
 * Tracks one file's recovery; Progress is a percentage rounded to two places, so 512 of 2048 gives
 * 25.
 */
using System;

namespace PartitionScan.Model.Recover
{
    public class RecoverySignleFile
    {
        public double Progress { get { return Math.Round(recoveryedLength / fileLength * 100, 2); } }

        public string fileName;
        public double fileLength;
        public double recoveryedLength;
        public bool isRecoveryFailed;
        public string errorMessage;
    }
}
