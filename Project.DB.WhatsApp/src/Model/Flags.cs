/*
 * Each value after None is a separate power of two, combinable bitwise.
 */
using System;

namespace Project.DB.WhatsApp.Model
{
    public enum Flags
    {
        None = 0,
        MessageExist = 4,
        SendRequested = 8,
        AckRequest = 16,
        MarkAckRequest = 32,
        NeedVerification = 64,
        HasSection = 128,
    }
}
