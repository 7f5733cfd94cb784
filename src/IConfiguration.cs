/*
 * Acts as the root entry point to color configuration. It hands out one accessor interface per
 * area, such as profiles, spot colors, color bars, trapping presets, procedure thresholds and
 * color validation, plus a few direct values like halftone names and the profile directory.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface IConfiguration
   {
      ICurvePresets       GetCurvePresets();
      ICMSets             GetCMSets();
      /// <summary>
      /// Input and output profiles come from two separate getters that both return IProfiles.
      /// </summary>
      IProfiles           GetInputProfiles();
      IProfiles           GetOutputProfiles();
      IColorModes         GetColorModes();
      ISpotcolors         GetSpotcolors();
      List<string>        GetHalftoneNames();
      string              GetProfileDirectory();
      void                Close();
      void                CalibrationProcedureCompleted();
      /// <summary>
      /// The last calibration completion date is returned as a string, not as a date type.
      /// </summary>
      string              GetLastCalibrationCompletedDate();
      IColorMappings      GetColorMappings();
      IColorBars          GetColorBars();
      IInformationBars    GetInformationBars();
      IColorDefaults      GetColorDefaults();
      ITrappingPresets    GetTrappingPresets();
      IConversionData     GetConversionData();
      IProcedureConfiguration GetProcedureConfiguration();
      IColorValidation    GetColorValidation();
   }
}
