/*
 * Serializes a CalibrationTarget, which holds only its curves, by handing Curves to
 * CMYKCurvesMarshaller, so its wire form is exactly that of the curves.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Curves, in that order.
    /// </summary>
    public static class CalibrationTargetMarshaller
    {
        public static int SizeOf(CalibrationTarget value)
        {
            var size = 0;
            // A null Curves throws here and in Encode, since CMYKCurvesMarshaller reads its
            // members.
            size += CMYKCurvesMarshaller.SizeOf(value.Curves);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, CalibrationTarget item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            CMYKCurvesMarshaller.Encode(toSend, item.Curves, ch, brokers);
        }

        public static CalibrationTarget Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new CalibrationTarget();
            obj.Curves = CMYKCurvesMarshaller.Decode(data, ch, brokers);
            return obj;
        }
    }
}
