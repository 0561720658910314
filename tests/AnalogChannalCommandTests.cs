/*
 * Checks the request fields that the three CyFX2Device extension methods leave on its control
 * endpoint. Because the endpoint stores written values per index and returns them on reads, a
 * register written and then read back should come back unchanged.
 */
using CyUSB;
using Xunit;
using static AnalogChannal.AnalogChannalCommand;

namespace AnalogChannal
{
    public class AnalogChannalCommandTests
    {
        [Fact]
        public void CommandSendsItsCodeAndValueToIndexOneAsVendorRequest()
        {
            CyFX2Device USBDevice = new CyFX2Device();
            // OR-ing the channel constant with 0x123 gives a value that must reach Value
            // unchanged.
            ushort value = (ushort)Voltage.CHBShiftVoltage | 0x123;

            Assert.True(USBDevice.Command(AnalogCMD.SetShiftVoltage, value));
            CyControlEndPoint CtrlEndPt = USBDevice.ControlEndPt;
            Assert.Equal(CyConst.REQ_VENDOR, CtrlEndPt.ReqType);
            Assert.Equal(CyConst.DIR_TO_DEVICE, CtrlEndPt.Direction);
            Assert.Equal(0xb5, CtrlEndPt.ReqCode);
            // Command puts its argument in Value, not in Index.
            Assert.Equal(1, CtrlEndPt.Index);
            Assert.Equal(value, CtrlEndPt.Value);
        }

        [Fact]
        public void RegisterWrittenByCommandToAnalogIsReadBackByCommandFromAnalog()
        {
            CyFX2Device USBDevice = new CyFX2Device();
            CyControlEndPoint CtrlEndPt = USBDevice.ControlEndPt;

            Assert.True(USBDevice.CommandToAnalog(AnalogAddress.INT_MASK, 0xbeef));
            Assert.Equal(0xb1, CtrlEndPt.ReqCode);
            // CommandToAnalog puts the register address in Index, and INT_MASK maps to 11.
            Assert.Equal(11, CtrlEndPt.Index);

            ushort value = 0;
            Assert.True(USBDevice.CommandFromAnalog(AnalogAddress.INT_MASK, ref value));
            Assert.Equal(0xb2, CtrlEndPt.ReqCode);
            Assert.Equal(CyConst.DIR_FROM_DEVICE, CtrlEndPt.Direction);
            Assert.Equal(0xbeef, value);
        }

        [Fact]
        public void AllThreeReturnFalseWithoutControlEndpoint()
        {
            // A null ControlEndPt models a device without a control endpoint.
            CyFX2Device USBDevice = new CyFX2Device { ControlEndPt = null };
            ushort value = 7;

            Assert.False(USBDevice.Command(AnalogCMD.SelChannal, 1));
            Assert.False(USBDevice.CommandToAnalog(AnalogAddress.LED, 1));
            Assert.False(USBDevice.CommandFromAnalog(AnalogAddress.LED, ref value));
            // A failed read must leave the ref argument untouched.
            Assert.Equal(7, value);
        }
    }
}
