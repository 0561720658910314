// Stand-in for Cypress's CyUSB.dll (Windows-only, served by no registry) and the FX2 analog
// board behind it: only the members AnalogChannalCommand calls. The control endpoint acts as
// the board, keeping one 16-bit value per register index.
using System.Collections.Generic;

namespace CyUSB
{
    public static class CyConst
    {
        public const byte TGT_DEVICE = 0x00;
        public const byte REQ_VENDOR = 0x40;
        public const byte DIR_TO_DEVICE = 0x00;
        public const byte DIR_FROM_DEVICE = 0x80;
    }

    public class CyFX2Device
    {
        /// <summary>
        /// Null stands for a device without a control endpoint.
        /// </summary>
        public CyControlEndPoint ControlEndPt { get; set; } = new CyControlEndPoint();
    }

    public class CyControlEndPoint
    {
        private readonly Dictionary<ushort, ushort> registers = new Dictionary<ushort, ushort>();

        public byte Target { get; set; }
        public byte ReqType { get; set; }
        public byte Direction { get; set; }
        public byte ReqCode { get; set; }
        public ushort Value { get; set; }
        public ushort Index { get; set; }

        /// <summary>
        /// Host to device stores Value at Index; device to host puts the register at Index into
        /// buf, low byte first, and sets len to 2.
        /// </summary>
        public bool XferData(ref byte[] buf, ref int len)
        {
            if (Direction == CyConst.DIR_TO_DEVICE)
            {
                registers[Index] = Value;
                return true;
            }

            registers.TryGetValue(Index, out ushort register);
            buf[0] = (byte)register;
            buf[1] = (byte)(register >> 8);
            len = 2;
            return true;
        }
    }
}
