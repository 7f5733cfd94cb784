/*
 * Keeps named CMYK curve presets. Callers list names, fetch one preset through an out parameter
 * with a bool result, add a preset, or remove one by name.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface ICurvePresets
   {
      List<string> GetNames();
      bool Get(string name, out CmykCurveSettings curvePreset);
      void Add(CmykCurveSettings curvePreset);
      bool Remove(string name);
   }
}
