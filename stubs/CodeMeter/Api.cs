// Stand-in for the CodeMeter runtime's API. A licence server and its boxes can't be had here, so
// it always refuses: no session, no box. Waiting for an event blocks, as the real wait does.
using System;
using System.Threading;

namespace CodeMeter
{
    public enum CmAccessOption { LocalLan }

    public enum CmGetBoxesOption { AllPorts }

    public enum CmCheckEventsOption { CheckAll }

    public class CmAccess2
    {
        public uint FirmCode;
    }

    public class HCMSysEntry
    {
    }

    public class CmBoxInfo
    {
        public byte MajorVersion;
        public byte MinorVersion;
        public ushort BoxMask;
        public uint SerialNumber;
        public ulong BoxKeyId;
        public ulong UserKeyId;
    }

    public class Api
    {
        /// <summary>No runtime answers: no session is opened.</summary>
        public HCMSysEntry CmAccess2(CmAccessOption option, CmAccess2 access) { return null; }

        public int CmRelease(HCMSysEntry session) { return 0; }

        public Version CmGetVersion(HCMSysEntry session) { return null; }

        public CmBoxInfo[] CmGetBoxes(HCMSysEntry session, CmGetBoxesOption option) { return null; }

        /// <summary>No box is ever plugged in or pulled, so no event comes: the wait never ends.</summary>
        public uint CmCheckEvents(CmCheckEventsOption option)
        {
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
