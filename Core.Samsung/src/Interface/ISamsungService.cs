/*
 * Contract for finding firmware releases by version, downloading and decrypting one into a folder
 * and checking the archive; progress arrives per PrepareRomStep with two size counters, failures
 * as RomGetError.
 */
using Core.Samsung.Enums;
using Core.Samsung.Model;
using System;
using System.Collections.Generic;

namespace Core.Samsung.Interface
{
    public interface ISamsungService
    {
        List<RomInfo> GetRomInfo(string version);
        bool CheckVersionAvailable(ref RomInfo version);
        string StartDownload(string version, string romPath);
        string StartDownload(RomInfo samsungRomModel, string romPath);
        string GetRomPath(string romDir, RomInfo samsungRomModel);
        bool CheckRomCompleteness(string romPath);
        void Stop();
        event Action<PrepareRomStep, long, long> ProgressEvent;
        event Action<RomGetError> ErrorEvent;
    }
}
