// Stand-in for Ixvera.IFace.Printqualitysettings, a sibling interface library: only the members src/ uses.
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Printqualitysettings
{
    public interface IInterfaceBrokers
    {
    }

    public enum RenderingIntent
    {
        Perceptual,
        RelativeColorimetric,
        Saturation,
        AbsoluteColorimetric
    }

    public enum ImageMoireReduction
    {
    }

    public enum OverruleEmbeddedProfileIntent
    {
    }

    public enum ForceBlackOverprint
    {
    }

    public enum BlackpointCompensation
    {
    }

    public static class RenderingIntentMarshaller
    {
        public static int SizeOf(RenderingIntent value) { return 4; }
        public static void Encode(BinaryWriter toSend, RenderingIntent value, ConnectionHandler ch) { toSend.Write((int)value); }
        public static RenderingIntent Decode(BinaryReader data, ConnectionHandler ch) { return (RenderingIntent)data.ReadInt32(); }
    }

    public static class ImageMoireReductionMarshaller
    {
        public static int SizeOf(ImageMoireReduction value) { return 4; }
        public static void Encode(BinaryWriter toSend, ImageMoireReduction value, ConnectionHandler ch) { toSend.Write((int)value); }
        public static ImageMoireReduction Decode(BinaryReader data, ConnectionHandler ch) { return (ImageMoireReduction)data.ReadInt32(); }
    }

    public static class OverruleEmbeddedProfileIntentMarshaller
    {
        public static int SizeOf(OverruleEmbeddedProfileIntent value) { return 4; }
        public static void Encode(BinaryWriter toSend, OverruleEmbeddedProfileIntent value, ConnectionHandler ch) { toSend.Write((int)value); }
        public static OverruleEmbeddedProfileIntent Decode(BinaryReader data, ConnectionHandler ch) { return (OverruleEmbeddedProfileIntent)data.ReadInt32(); }
    }

    public static class ForceBlackOverprintMarshaller
    {
        public static int SizeOf(ForceBlackOverprint value) { return 4; }
        public static void Encode(BinaryWriter toSend, ForceBlackOverprint value, ConnectionHandler ch) { toSend.Write((int)value); }
        public static ForceBlackOverprint Decode(BinaryReader data, ConnectionHandler ch) { return (ForceBlackOverprint)data.ReadInt32(); }
    }

    public static class BlackpointCompensationMarshaller
    {
        public static int SizeOf(BlackpointCompensation value) { return 4; }
        public static void Encode(BinaryWriter toSend, BlackpointCompensation value, ConnectionHandler ch) { toSend.Write((int)value); }
        public static BlackpointCompensation Decode(BinaryReader data, ConnectionHandler ch) { return (BlackpointCompensation)data.ReadInt32(); }
    }
}
