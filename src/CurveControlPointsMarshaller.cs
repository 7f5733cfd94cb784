/*
 * Converts a list of CurveControlPoint values to and from a four-byte element count followed by
 * each point as CurveControlPointMarshaller encodes it, with the connection handler and brokers
 * passed through. Decode expects exactly this layout, reading the count before any points, and the
 * order of the points is preserved.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of struct CurveControlPoint
    /// </summary>
    public static class CurveControlPointsMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<CurveControlPoint> value) {
            // 4 bytes for the count, then the size of each point as its marshaller reports it.
            int result = 4;
            foreach (CurveControlPoint element in value) {
                result += CurveControlPointMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<CurveControlPoint> curveControlPoints, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // The copy ensures the count written below matches the points actually encoded.
            List<CurveControlPoint> tmpList = new List<CurveControlPoint>(curveControlPoints);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (CurveControlPoint a in tmpList) {
                CurveControlPointMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<CurveControlPoint> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // A negative count throws; a count of zero produces an empty list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<CurveControlPoint> tmpList = new List<CurveControlPoint>();

            for (int i = 0; i < tmpCount; i++) {
                // Points are decoded in the order they were written and appended in that order.
                tmpList.Add(CurveControlPointMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
