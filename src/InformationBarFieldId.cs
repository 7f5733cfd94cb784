/*
 * Enumerates the fields an information bar can show. They run from system and job identity through
 * calibration dates and profile, halftone and print settings, and end with a user-defined entry.
 */
namespace Ixvera.IFace.Colori
{
   public enum InformationBarFieldId
   {
      ControllerTypeAndVersion,
      SystemType,
      SystemName,
      DateAndTimeOfRip,
      DateAndTimeOfShadingCorrection,
      DateAndTimeOfAutoGradationAdjustment,
      MediaFamilyName,
      MediaPrintModeName,
      /// <summary>
      /// Media family calibration dates come as three separate fields, one each for text, graphics
      /// and images.
      /// </summary>
      DateAndTimeOfMediaFamilyCalibrationForText,
      DateAndTimeOfMediaFamilyCalibrationForGraphics,
      DateAndTimeOfMediaFamilyCalibrationForImages,
      JobName,
      SheetNumber,
      InputFileName,
      ColorPresetName,
      /// <summary>
      /// CMYK input and RGB input each have a profile field, a rendering intent field and an
      /// overrule-embedded-profiles field, in the same order.
      /// </summary>
      DeviceCmykInputProfile,
      DeviceCmykRenderingIntent,
      OverruleEmbeddedCmykProfiles,
      DeviceRgbInputProfile,
      DeviceRgbRenderingIntent,
      OverruleEmbeddedRgbProfiles,
      CompositeOutputProfile,
      OutputProfile,
      DeviceLinkProfile,
      SimulationProfile,
      PaperSimulation,
      /// <summary>
      /// Profile editing fields and halftone fields are also split into text, graphics and images.
      /// </summary>
      ProfileEditingForText,
      ProfileEditingForGraphics,
      ProfileEditingForImages,
      HalftoneForText,
      HalftoneForGraphics,
      HalftoneForImages,
      UsedMediaName,
      SpotcolorMatching,
      ColorMapping,
      ColorEditing,
      PrintResolution,
      ImageSmoothing,
      ImageMoireReduction,
      PdfXOutputIntent,
      ForceBlackOverprint,
      PdfOverprintSimulation,
      BlackPreservation,
      CMYKSaturationIntentICCComplient,
      EdgeEnhancementFor600Dpi,
      PrintSharpness,
      DensityForSmall1200DpiText,
      ImageCompression,
      TrappingPresetName,
      UserDefined
   }
}
