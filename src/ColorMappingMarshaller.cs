/*
 * Serializes one ColorMapping with every source field present: the id, the source type, an RGB, a
 * CMYK and two spot color strings. SourceType is written but does not change what follows, so all
 * three kinds of source always travel together and Decode reads them back in the same fixed order.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Id, SourceType, SourceRgb, SourceCmyk, SourceSpotcolor, TargetSpotcolor, in that order.
    /// </summary>
    public static class ColorMappingMarshaller
    {
        public static int SizeOf(ColorMapping value)
        {
            var size = 0;
            size += IntMarshaller.SizeOf(value.Id);
            size += ColorMappingSourceTypeMarshaller.SizeOf(value.SourceType);
            // SourceRgb and SourceCmyk are counted even when SourceType names a different kind of
            // source.
            size += RGBMarshaller.SizeOf(value.SourceRgb);
            size += CMYKMarshaller.SizeOf(value.SourceCmyk);
            size += StringMarshaller.SizeOf(value.SourceSpotcolor);
            size += StringMarshaller.SizeOf(value.TargetSpotcolor);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, ColorMapping item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IntMarshaller.Encode(toSend, item.Id, ch);
            ColorMappingSourceTypeMarshaller.Encode(toSend, item.SourceType, ch);
            RGBMarshaller.Encode(toSend, item.SourceRgb, ch);
            // CMYK is a struct, so an unset SourceCmyk is written as its default values instead of
            // failing.
            CMYKMarshaller.Encode(toSend, item.SourceCmyk, ch);
            StringMarshaller.Encode(toSend, item.SourceSpotcolor, ch);
            StringMarshaller.Encode(toSend, item.TargetSpotcolor, ch);
        }

        public static ColorMapping Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new ColorMapping();
            obj.Id = IntMarshaller.Decode(data, ch);
            obj.SourceType = ColorMappingSourceTypeMarshaller.Decode(data, ch);
            obj.SourceRgb = RGBMarshaller.Decode(data, ch);
            obj.SourceCmyk = CMYKMarshaller.Decode(data, ch);
            obj.SourceSpotcolor = StringMarshaller.Decode(data, ch);
            obj.TargetSpotcolor = StringMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
