/*
 * Sends one gain-voltage command and prints the request fields it leaves on the control endpoint.
 * It then writes 4096 to SAMPLE_LENGTH and reads it back, returning 0 only if all three calls
 * succeed.
 */
using System;
using CyUSB;
using static AnalogChannal.AnalogChannalCommand;

namespace AnalogChannal
{
    static class Program
    {
        static int Main()
        {
            CyFX2Device USBDevice = new CyFX2Device();
            bool bSuccess = USBDevice.Command(AnalogCMD.SetGainVoltage, (ushort)Voltage.CHAGainVoltage | 0x800);
            CyControlEndPoint CtrlEndPt = USBDevice.ControlEndPt;
            Console.WriteLine("Command sent request 0x{0:x2}, index {1}, value 0x{2:x4}", CtrlEndPt.ReqCode, CtrlEndPt.Index, CtrlEndPt.Value);

            ushort value = 0;
            // Using &= keeps any earlier failure, so one failed call makes the exit code 1.
            bSuccess &= USBDevice.CommandToAnalog(AnalogAddress.SAMPLE_LENGTH, 4096);
            bSuccess &= USBDevice.CommandFromAnalog(AnalogAddress.SAMPLE_LENGTH, ref value);
            Console.WriteLine("SAMPLE_LENGTH read back: {0}", value);
            return bSuccess ? 0 : 1;
        }
    }
}
