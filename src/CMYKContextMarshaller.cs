/*
 * Serializes a CMYKContext field by field (two strings, an int and a nested CMYKType) and rebuilds
 * it in the same order. SizeOf adds up the same four parts that Encode writes.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes CMSet, Halftone, Tint, Cmyk, in that order.
    /// </summary>
    public static class CMYKContextMarshaller
    {
        public static int SizeOf(CMYKContext value)
        {
            var size = 0;
            size += StringMarshaller.SizeOf(value.CMSet);
            size += StringMarshaller.SizeOf(value.Halftone);
            size += IntMarshaller.SizeOf(value.Tint);
            // Cmyk is a class and CMYKTypeMarshaller reads its members, so a null Cmyk throws here
            // and in Encode.
            size += CMYKTypeMarshaller.SizeOf(value.Cmyk);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, CMYKContext item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            StringMarshaller.Encode(toSend, item.CMSet, ch);
            StringMarshaller.Encode(toSend, item.Halftone, ch);
            IntMarshaller.Encode(toSend, item.Tint, ch);
            CMYKTypeMarshaller.Encode(toSend, item.Cmyk, ch, brokers);
        }

        public static CMYKContext Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new CMYKContext();
            obj.CMSet = StringMarshaller.Decode(data, ch);
            obj.Halftone = StringMarshaller.Decode(data, ch);
            obj.Tint = IntMarshaller.Decode(data, ch);
            // CMYKTypeMarshaller.Decode always creates a new CMYKType, so the result never shares
            // its Cmyk with another object.
            obj.Cmyk = CMYKTypeMarshaller.Decode(data, ch, brokers);
            return obj;
        }
    }
}
