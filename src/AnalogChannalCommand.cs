/*
 * Wraps vendor-specific USB control transfers to an FX2 device as extension methods on
 * CyFX2Device. Each method takes the device's control endpoint and returns false if there is none.
 * Otherwise it sets the target, request type, direction, request code, Value and Index, makes one
 * XferData call and returns its result. Writes carry their payload in the Value field with no data
 * stage, while the read receives two bytes into the ref argument.
 */
using System;
using CyUSB;

namespace AnalogChannal
{
    static class AnalogChannalCommand
    {
        public enum AnalogCMD : byte
        {
            SelChannal = 0xb1,
            SetCouple = 0xb2,
            SetAttenuator = 0xb3,
            SetGainVoltage = 0xb4,
            SetShiftVoltage = 0xb5,
            SetTriggerVoltage = 0xb1,
        }

        /// <summary>
        /// Members count upward from HC595 = 0, so TLV5631 is 1 and HOST_ARM_SEL is 15; the methods
        /// send these as the request Index.
        /// </summary>
        public enum AnalogAddress : ushort
        {
            HC595 = 0,
            TLV5631,
            TLV5631_CH_BAK,
            LED,
            END_SRAM_ADDR,
            SRAM_DATA_PORT,
            SRAM_EMPTY,
            SAMPLE_CRTL,	
            FREQ_CALU_COUNTER,
            SAMPLE_LENGTH,
            INT_SRCS_PENDING,
            INT_MASK,
            INT_PENDING,
            INT_OFFSET,
            USB_CTRL,
            HOST_ARM_SEL,
        }

        public enum Voltage : ushort
        {
            CHAGainVoltage = 0x7000,
            CHAShiftVoltage = 0x6000,
            CHATriggerVoltage = 0x5000,

            CHBGainVoltage = 0x0000,
            CHBShiftVoltage = 0x1000,
            CHBTriggerVoltage = 0x2000,
        }

        public static bool Command(this CyFX2Device USBDevice, AnalogCMD CommandCode, ushort value)
        {
            CyControlEndPoint CtrlEndPt = USBDevice.ControlEndPt;
            if (CtrlEndPt == null)
                return false;

            CtrlEndPt.Target = CyConst.TGT_DEVICE;
            CtrlEndPt.ReqType = CyConst.REQ_VENDOR;
            CtrlEndPt.Direction = CyConst.DIR_TO_DEVICE;
            CtrlEndPt.ReqCode = (byte)CommandCode;
            CtrlEndPt.Value = value;
            // Index is fixed at TLV5631 (1) whatever CommandCode is, so only the request code and
            // Value vary between calls.
            CtrlEndPt.Index = (byte)AnalogAddress.TLV5631;

            // A data length of 0 means no data stage; the one-byte buffer only satisfies the ref
            // parameter.
            int datalen = 0;
            byte[] buf = new byte[1];
            return CtrlEndPt.XferData(ref buf, ref datalen);
        }

        public static bool CommandToAnalog(this CyFX2Device USBDevice, AnalogAddress address, ushort value)
        {
            CyControlEndPoint CtrlEndPt = USBDevice.ControlEndPt;
            if (CtrlEndPt == null)
                return false;

            CtrlEndPt.Target = CyConst.TGT_DEVICE;
            CtrlEndPt.ReqType = CyConst.REQ_VENDOR;
            CtrlEndPt.Direction = CyConst.DIR_TO_DEVICE;
            // Every write through this method uses request code 0xb1, and Index selects the
            // target.
            CtrlEndPt.ReqCode = (byte)AnalogCMD.SelChannal;
            CtrlEndPt.Value = value;
            CtrlEndPt.Index = (byte)address;

            int datalen = 0;
            byte[] buf = new byte[1];
            return CtrlEndPt.XferData(ref buf, ref datalen);
        }

        public static bool CommandFromAnalog(this CyFX2Device USBDevice, AnalogAddress address, ref ushort value)
        {
            CyControlEndPoint CtrlEndPt = USBDevice.ControlEndPt;
            if (CtrlEndPt == null)
                return false;

            CtrlEndPt.Target = CyConst.TGT_DEVICE;
            CtrlEndPt.ReqType = CyConst.REQ_VENDOR;
            CtrlEndPt.Direction = CyConst.DIR_FROM_DEVICE;
            CtrlEndPt.ReqCode = (byte)AnalogCMD.SetCouple;
            CtrlEndPt.Value = value;
            CtrlEndPt.Index = (byte)address;

            int datalen = 2;
            byte[] buf = new byte[2];

            bool bSuccess = CtrlEndPt.XferData(ref buf, ref datalen);
            // Bytes are combined little-endian, so buf[0]=0x34 and buf[1]=0x12 give 0x1234. value
            // is assigned even when the transfer fails, so check the return value first.
            value = (ushort)((buf[1] << 8) | buf[0]);
            return bSuccess;
        }
    }
}
