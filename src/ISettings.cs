/*
 * Reads and writes settings in batches of SettingItem selected by key, and reports the possible
 * values for one key.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface ISettings
   {
      List<SettingItem> GetSetting(List<string> keys);
      void SetSetting(List<SettingItem> items);
      PossibleValues GetPossibleValues(string key);
   }
}
