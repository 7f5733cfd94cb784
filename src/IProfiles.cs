/*
 * Collection contract for named profiles. Get and GetCopy both return an IProfile through an out
 * parameter with a bool result. Parse builds a profile from a name, locale and path, and
 * subscribed listeners hear of changes.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface IProfiles
   {
      List<string>      GetNames();
      List<string>      Find(string filter);
      bool              Contains(string name);
      bool              Get(string name, out IProfile profile);
      bool              GetCopy(string name, out IProfile profile);
      bool              Parse(string name, string locale, string path, out IProfile profile);
      bool              Add(IProfile profile);
      bool              Remove(string name);
      bool              Update(IProfile profile);
      bool              IsInUse(string name);
      void              Subscribe(IProfilesListener listener);
      void              Unsubscribe(IProfilesListener listener);
   }
}
