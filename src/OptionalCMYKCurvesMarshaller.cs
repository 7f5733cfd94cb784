/*
 * Converts an OptionalCMYKCurves to and from a binary stream as a one-byte presence flag, followed
 * by the curves only when they are not null. Encode derives the flag from the null check and
 * Decode reads it to decide whether curve data follows, which is how a missing Curves survives the
 * round trip.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Curves, in that order.
    /// </summary>
    public static class OptionalCMYKCurvesMarshaller
    {
        public static int SizeOf(OptionalCMYKCurves value)
        {
            var size = 0;
            // The flag byte is always written; Curves follows it only when it is set.
            size += 1;
            // With Curves null the whole encoding is the single flag byte, so the size is 1.
            if (value.Curves != null)
            {
                size += CMYKCurvesMarshaller.SizeOf(value.Curves);
            }
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, OptionalCMYKCurves item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // BinaryWriter writes this bool as one byte: true when curves follow, false when
            // nothing else is written.
            toSend.Write(item.Curves != null);
            if (item.Curves != null)
            {
                CMYKCurvesMarshaller.Encode(toSend, item.Curves, ch, brokers);
            }
        }

        public static OptionalCMYKCurves Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new OptionalCMYKCurves();
            // On false, Curves stays null on the new object and no curve bytes are read.
            if (data.ReadBoolean())
            {
                obj.Curves = CMYKCurvesMarshaller.Decode(data, ch, brokers);
            }
            return obj;
        }
    }
}
