/*
 * Contract for flashing a firmware package, with events for device connection, staged progress and
 * completion, plus archive extraction and Stop.
 */
using Core.Samsung.Model;
using System;

namespace Core.Samsung.Interface
{
    public interface IFlashRomService
    {
        void StartFlash(string path, bool repair, bool erase = false);
        string ExtractRom(string zipPath);
        event Action<string, bool> DeviceConnectEvent;
        event Action<FlashStep, double, double> ProgressEvent;
        event Action<bool> CompleteEvent;
        void Stop();
        void Init();
    }
}
