using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of ColorBar.
    /// </summary>
    public static class ColorBarListMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of ColorBar.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<ColorBar> value)
        {
            // Starts at 4 bytes for the Int32 count that Encode writes before the elements. For
            // example, three bars of 20 bytes each give 4 + 60 = 64.
            int size = 4;
            
            foreach (ColorBar d in value)
            {
                // Each element adds whatever ColorBarMarshaller.SizeOf reports for it, so this
                // total is only as exact as that per-element figure.
                size += ColorBarMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of ColorBar into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="colorBarList">colorBarList</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<ColorBar> colorBarList, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // The count and the loop both read this copy, so the count written always matches the
            // number of elements encoded. A null list throws here, before anything is written.
            List<ColorBar> list = new List<ColorBar>(colorBarList);
            int count = list.Count;
            // The count must come first because Decode reads it before any element. An empty list
            // writes only these 4 bytes.
            toSend.Write(count);
            foreach (ColorBar v in list)
            {
                ColorBarMarshaller.Encode(toSend, v, ch, brokers);
            }

        }

        /// <summary>
        /// Decodes a List of ColorBar from a BinaryReader buffer and returns a List of ColorBar.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList ColorBar</returns>
        public static List<ColorBar> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Reads the count written by Encode, so the stream must be positioned exactly at this
            // list's prefix.
            int length = data.ReadInt32();
            // A negative count makes the List constructor throw. A count of zero returns an empty
            // list without reading any further.
            List<ColorBar> anonymous = new List<ColorBar>(length);
            for(int i = 0; i < length; ++i)
            {
                anonymous.Add(ColorBarMarshaller.Decode(data, ch, brokers));
            }
            return anonymous;

        }


    }
}
