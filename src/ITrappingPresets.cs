/*
 * Keeps named trapping presets. Lookup, add and update return result objects, while removal by
 * name returns only a bool.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface ITrappingPresets
   {
      GetTrappingPresetResult Get(string name);
      List<TrappingPresetInfo> GetNames();
      AddTrappingPresetResult AddTrappingPreset(string name, TrappingSettings trappingSettings);
      UpdateTrappingPresetResult UpdateTrappingPreset(string name, TrappingSettings trappingSettings);
      bool Remove(string name);
   }
}
