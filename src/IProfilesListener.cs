/*
 * Notification contract for a profile collection, where each callback carries the affected
 * profiles as a list.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface IProfilesListener
   {
      void ProfilesChanged(List<IProfile> changedProfiles);
      void ProfilesAdded(List<IProfile> addedProfiles);
      void ProfilesRemoved(List<IProfile> removedProfiles);
   }
}
