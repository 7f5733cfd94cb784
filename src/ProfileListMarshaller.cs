/*
 * Serializes a list of IProfile values as a four-byte count followed by each profile, encoded in
 * list order by ProfileMarshaller with the connection handler and brokers. Decode reads the count
 * first and then that many profiles, so it depends on Encode having written exactly this layout.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of IProfiles
    /// </summary>
    public static class ProfileListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<IProfile> value) {
            // 4 bytes for the count prefix, plus each profile's size as reported by its
            // marshaller.
            int result = 4;
            foreach (IProfile element in value) {
                result += ProfileMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<IProfile> profileList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // The copy keeps the written count and the profile loop in agreement.
            List<IProfile> tmpList = new List<IProfile>(profileList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (IProfile a in tmpList) {
                ProfileMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<IProfile> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // A negative count throws; zero leaves the returned list empty.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<IProfile> tmpList = new List<IProfile>();

            for (int i = 0; i < tmpCount; i++) {
                // Profiles are appended in the order Encode wrote them.
                tmpList.Add(ProfileMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
