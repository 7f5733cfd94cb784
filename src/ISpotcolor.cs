/*
 * Describes one spot color that has a Lab value and CMYK values. The CMYK values are kept per
 * combination of CM set name, halftone name and integer tint.
 */
using System;
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface ISpotcolor
   {
      bool IsChanged();
      bool IsPredefined();
      bool IsInUse();
      string GetName();
      void SetName(string name);
      Lab GetLab();
      CMYKType GetCMYK(string cmset, string halftone, Int32 tint);
      bool SetCMYK(string cmset, string halftone, Int32 tint, CMYKType cmyk);
      /// <summary>
      /// UnsetCMYK takes the same three-part key as SetCMYK.
      /// </summary>
      bool UnsetCMYK(string cmset, string halftone, Int32 tint);
      List<CMYKContext> GetCustomCMYKValues();
      List<CMYKContext> GetCMYKTints(string cmset, string halftone);
      bool IsFactoryInstalled();
      void OnCalibrationComplete();
   }
}
