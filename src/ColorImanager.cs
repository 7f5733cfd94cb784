using System;
using System.Collections.Generic;
using Ixvera.IFace.Printqualitysettings;

namespace Ixvera.IFace.Colori 
{
   //------------------------- Type(s) & Constant(s) ------------------------//

   // Serie of possible request's FunctionID
   // cannot be changed since the client
   // uses these definitions
   public enum FunctionID
     {
       #region SERVER FunctionId
	     /// <summary>
	     /// Only this member has an explicit value, so every later member takes the previous value
	     /// plus one. The number a call travels under is its position in this list, and client and
	     /// server have to agree on it.
	     /// </summary>
	     SERVER__CONNECT  = 0,
         /// <summary>
         /// Inserting, removing or reordering any member shifts the number of every member after
         /// it. Because both sides decode calls by number, a change here is only safe when the
         /// client is rebuilt against the same list. Append new members at the end instead.
         /// </summary>
         SERVER__REMOVE_REF,
       SERVER_GET_SETTINGS_SERVER,
       SERVER_OPEN_CONFIGURATION,
       SERVER_SUBSCRIBE,
       SERVER_UNSUBSCRIBE,
       SERVER_CREATE_BACKUP,
       SERVER_RESTORE_BACKUP,
       SERVER_RESTORE_DEFAULT,
       /// <summary>
       /// This member is 9, so CONFIGURATION__REMOVE_REF below comes out as 10. Each later region
       /// continues the count without a gap.
       /// </summary>
       SERVER_CREATE_REPORT,
       #endregion
     
       #region CONFIGURATION FunctionId
       /// <summary>
       /// Each region starts with a __REMOVE_REF member that releases the remote reference for that
       /// interface. These members are spread through the numbering, so one interface's calls never
       /// form a single range starting at zero.
       /// </summary>
       CONFIGURATION__REMOVE_REF,
       CONFIGURATION_GET_CURVE_PRESETS,
       CONFIGURATION_GET_CM_SETS,
       CONFIGURATION_GET_INPUT_PROFILES,
       CONFIGURATION_GET_OUTPUT_PROFILES,
       CONFIGURATION_GET_COLOR_MODES,
       CONFIGURATION_GET_SPOTCOLORS,
       CONFIGURATION_GET_HALFTONE_NAMES,
       CONFIGURATION_GET_PROFILE_DIRECTORY,
       /// <summary>
       /// CONFIGURATION_CLOSE sits between the getters, so moving it to the end of its region would
       /// renumber the calibration and getter calls that follow it.
       /// </summary>
       CONFIGURATION_CLOSE,
       CONFIGURATION_CALIBRATION_PROCEDURE_COMPLETED,
       CONFIGURATION_GET_LAST_CALIBRATION_COMPLETED_DATE,
       CONFIGURATION_GET_COLOR_MAPPINGS,
       CONFIGURATION_GET_COLOR_BARS,
       CONFIGURATION_GET_INFORMATION_BARS,
       CONFIGURATION_GET_COLOR_DEFAULTS,
       CONFIGURATION_GET_TRAPPING_PRESETS,
       CONFIGURATION_GET_CONVERSION_DATA,
       CONFIGURATION_GET_PROCEDURE_CONFIGURATION,
       CONFIGURATION_GET_COLOR_VALIDATION,
       #endregion
       
       #region COLOR_DEFAULTS FunctionId
       /// <summary>
       /// These numbers follow IColorDefaults, which has only one setter, SetDefaultCMSet. The
       /// subscribe and unsubscribe calls come last in the region.
       /// </summary>
       COLORDEFAULTS__REMOVE_REF,
       COLORDEFAULTS_GET_DEVICE_RGB_PROFILE,
       COLORDEFAULTS_GET_DEVICE_RGB_INTENT,
       COLORDEFAULTS_GET_DEVICE_CMYK_PROFILE,
       COLORDEFAULTS_GET_DEVICE_CMYK_INTENT,
       COLORDEFAULTS_GET_BLACK_AND_WHITE,
       COLORDEFAULTS_GET_BLACK_PRESERVATION,
       COLORDEFAULTS_GET_CMYK_SATURATION_INTENT_ICC_COMPLIENT,
       COLORDEFAULTS_GET_IMAGE_SMOOTHING,
       COLORDEFAULTS_GET_IMAGE_MOIRE_REDUCTION,
       COLORDEFAULTS_GET_PDF_OVERPRINT,
       COLORDEFAULTS_GET_SPOTCOLOR_MATCHING,
       /// <summary>
       /// The GET and SET pair for the default CM-set are adjacent here, while every other color
       /// default is read-only.
       /// </summary>
       COLORDEFAULTS_GET_DEFAULT_CM_SET,
       COLORDEFAULTS_SET_DEFAULT_CM_SET,
       COLORDEFAULTS_GET_DEFAULT_COLOR_MODE,
       COLORDEFAULTS_GET_PDF_OUTPUT_INTENT,
       COLORDEFAULTS_GET_OVERRULE_RGB,
       COLORDEFAULTS_GET_OVERRULE_CMYK,
       COLORDEFAULTS_GET_HALFTONE_FOR_IMAGES,
       COLORDEFAULTS_GET_HALFTONE_FOR_TEXT,
       COLORDEFAULTS_GET_HALFTONE_FOR_GRAPHICS,
       COLORDEFAULTS_GET_HALFTONE_FOR_GRAPHICS_AND_IMAGES,
       COLORDEFAULTS_GET_MAXIMUM_COVERAGE_PRIORITY,
       COLORDEFAULTS_GET_FORCE_BLACK_OVERPRINT,
       COLORDEFAULTS_GET_BLACKPOINT_COMPENSATION_TYPE,
       COLORDEFAULTS_SUBSCRIBE,
       COLORDEFAULTS_UNSUBSCRIBE,
       #endregion
     
       #region COLOR_DEFAULTS_LISTENER FunctionId
       /// <summary>
       /// Listener regions number the callbacks the server makes back into client objects. They
       /// share the same counter as the client-to-server calls.
       /// </summary>
       COLORDEFAULTSLISTENER__REMOVE_REF,
       COLORDEFAULTSLISTENER_ON_COLOR_DEFAULTS_CHANGED,
       #endregion
     
       #region CURVE_PRESETS FunctionId
       CURVEPRESETS__REMOVE_REF,
       CURVEPRESETS_GET_NAMES,
       CURVEPRESETS_GET,
       CURVEPRESETS_ADD,
       CURVEPRESETS_REMOVE,
       #endregion
     
       #region CM-SETS FunctionId
       /// <summary>
       /// The listener subscribe and unsubscribe calls come directly after __REMOVE_REF here,
       /// unlike most regions, which put them last.
       /// </summary>
       CMSETS__REMOVE_REF,
       CMSETS_SUBSCRIBE_CM_SETS_LISTENER,
       CMSETS_UNSUBSCRIBE_CM_SETS_LISTENER,
       CMSETS_GET_NAMES,
       CMSETS_FIND,
       CMSETS_CONTAINS,
       CMSETS_GET,
       CMSETS_ADD,
       CMSETS_REMOVE,
       CMSETS_RENAME,
       CMSETS_COPY,
       #endregion
     
       #region PROFILES FunctionId
       PROFILES__REMOVE_REF,
       PROFILES_GET_NAMES,
       PROFILES_FIND,
       PROFILES_CONTAINS,
       PROFILES_GET,
       /// <summary>
       /// PROFILES_GET and PROFILES_GET_COPY are distinct numbers, so the server can tell a request
       /// for the stored profile from a request for a copy.
       /// </summary>
       PROFILES_GET_COPY,
       PROFILES_PARSE,
       PROFILES_ADD,
       PROFILES_REMOVE,
       PROFILES_UPDATE,
       PROFILES_IS_IN_USE,
       PROFILES_SUBSCRIBE,
       PROFILES_UNSUBSCRIBE,
       #endregion
     
       #region PROFILES_LISTENER FunctionId
       PROFILESLISTENER__REMOVE_REF,
       PROFILESLISTENER_PROFILES_CHANGED,
       PROFILESLISTENER_PROFILES_ADDED,
       PROFILESLISTENER_PROFILES_REMOVED,
       #endregion
     
       #region COLOR_MODES FunctionId
       COLORMODES__REMOVE_REF,
       COLORMODES_GET_NAMES,
       COLORMODES_FIND,
       COLORMODES_CONTAINS,
       COLORMODES_GET,
       COLORMODES_ADD,
       COLORMODES_REMOVE,
       COLORMODES_RENAME,
       #endregion
     
       #region SPOTCOLORS FunctionId
       SPOTCOLORS__REMOVE_REF,
       SPOTCOLORS_RESET_SPOTCOLOR,
       SPOTCOLORS_RESET_LIBRARY,
       SPOTCOLORS_EXPORT_LIBRARY,
       SPOTCOLORS_PARSE_LIBRARY,
       SPOTCOLORS_ADD_LIBRARY,
       SPOTCOLORS_REMOVE_LIBRARY,
       SPOTCOLORS_GET_NAMES,
       SPOTCOLORS_GET_SPOT_COLOR_DATA,
       SPOTCOLORS_FIND,
       SPOTCOLORS_CONTAINS,
       SPOTCOLORS_GET,
       SPOTCOLORS_GET_FROM_LIBRARY,
       SPOTCOLORS_UPDATE,
       SPOTCOLORS_GET_COPY,
       SPOTCOLORS_ADD,
       SPOTCOLORS_REMOVE,
       SPOTCOLORS_COPY,
       SPOTCOLORS_CREATE_TEST_CHART,
       SPOTCOLORS_SUBSCRIBE,
       SPOTCOLORS_UNSUBSCRIBE,
       #endregion
     
       #region SPOTCOLORS_LIBRARY_LISTENER FunctionId
       SPOTCOLORLIBRARYLISTENER__REMOVE_REF,
       SPOTCOLORLIBRARYLISTENER_LIBRARY_ADDED,
       SPOTCOLORLIBRARYLISTENER_LIBRARY_CHANGED,
       SPOTCOLORLIBRARYLISTENER_LIBRARY_REMOVED, 
       #endregion
       
       #region SPOTCOLORS_LIBRARY FunctionId
       /// <summary>
       /// The library region follows its listener region rather than preceding it. The order here
       /// is positional and does not follow any grouping rule.
       /// </summary>
       SPOTCOLORLIBRARY__REMOVE_REF,
       SPOTCOLORLIBRARY_GET_NAME,
       SPOTCOLORLIBRARY_SET_NAME,
       SPOTCOLORLIBRARY_GET_DESCRIPTION,
       SPOTCOLORLIBRARY_SET_DESCRIPTION,
       SPOTCOLORLIBRARY_GET_LIBRARY_TYPE,
       #endregion
     
       #region CM-SET/-s FunctionId
       /// <summary>
       /// The CM-set calls are laid out in blank-line blocks. Appending a call inside a block
       /// instead of at the end of the enum shifts every later region, including PROFILE, COLORMODE
       /// and all listeners.
       /// </summary>
       CMSET__REMOVE_REF,
       CMSET_IS_FACTORY_INSTALLED,
       CMSET_GET_DESCRIPTION,
       CMSET_GET_PROFILE,
       CMSET_GET_CALIBRATION,
       CMSET_GET_CALIBRATION_DATE,
       CMSET_SET_DESCRIPTION,
       CMSET_SET_PROFILE,
       CMSET_SET_CALIBRATION,
     
       /// <summary>
       /// The calibration target calls were placed between SET_CALIBRATION and HAS_CALIBRATION.
       /// Their position, not their meaning, fixes their numbers.
       /// </summary>
       CMSET_SET_CALIBRATION_TARGET,
       CMSET_GET_CALIBRATION_TARGET,
       CMSET_HAS_CALIBRATION_TARGET,
     
       CMSET_HAS_CALIBRATION,
       CMSET_CLEAR_CALIBRATION_TARGET,
       CMSET_CLEAR_CALIBRATION,
       CMSET_GET_ADJUSTMENT,
     
       CMSET_GET_COMBINED,
       CMSET_GET_CALIBRATION_INTERVAL,
       CMSET_SET_CALIBRATION_INTERVAL,
       CMSET_SET_ADJUSTMENT,
       CMSET_CLEAR_ADJUSTMENT,
       CMSET_IS_G7,
       CMSET_SET_G7,
     
       /// <summary>
       /// The media-for-calibration calls take no sheet side. This matches ICMSet, where only these
       /// four and the interval and G7 calls are side-independent.
       /// </summary>
       CMSET_HAS_MEDIA_FOR_CALIBRATION,
       CMSET_GET_MEDIA_FOR_CALIBRATION,
       CMSET_SET_MEDIA_FOR_CALIBRATION,
       CMSET_CLEAR_MEDIA_FOR_CALIBRATION,
     
       /// <summary>
       /// The pure paperwhite calls have no CLEAR member, unlike the media calls just above.
       /// </summary>
       CMSET_HAS_PURE_PAPERWHITE_CMYK,
       CMSET_GET_PURE_PAPERWHITE_CMYK,
       CMSET_SET_PURE_PAPERWHITE_CMYK,
       #endregion
      
       #region PROFILE FunctionId
       PROFILE__REMOVE_REF,
       PROFILE_IS_FACTORY_INSTALLED,
       PROFILE_GET_PROFILE_CLASS,
       PROFILE_GET_INPUT_PROFILE,
       PROFILE_SET_INPUT_PROFILE,
       PROFILE_GET_OUTPUT_PROFILE,
       PROFILE_SET_OUTPUT_PROFILE,
       PROFILE_GET_NAME,
       PROFILE_SET_NAME,
       PROFILE_GET_DESCRIPTION,
       PROFILE_SET_DESCRIPTION,
     
       /// <summary>
       /// These numbers cover the colour conversions of IProfile. GET_ADJUSTMENT and
       /// GET_CALIBRATION from IProfile have no PROFILE_ member in this list.
       /// </summary>
       PROFILE_CALCULATE_DEVICE_COLOR,
       PROFILE_CALCULATE_DEVICE_COLORS,
       PROFILE_CALCULATE_LAB,
       #endregion
     
       #region COLOR-MODE FunctionID
       COLORMODE__REMOVE_REF,
       COLORMODE_GET_DESCRIPTION,
     
       /// <summary>
       /// All COLORMODE getters come first, in the same order as the setters below. Keeping the two
       /// runs parallel means each SET value is a fixed distance from its GET value, but only while
       /// both runs keep the same length.
       /// </summary>
       COLORMODE_GET_FORCE_BLACK_OVERPRINT,//GET
       COLORMODE_GET_BLACKPOINT_COMPENSATION_TYPE,
       COLORMODE_GET_BLACK_AND_WHITE,
       COLORMODE_GET_BLACK_PRESERVATION,
       COLORMODE_GET_CMYK_SATURATION_INTENT_ICC_COMPLIENT,
       COLORMODE_GET_DEVICE_RGB_PROFILE,
       COLORMODE_GET_DEVICE_RGB_INTENT,
       COLORMODE_GET_DEVICE_CMYK_PROFILE,
       COLORMODE_GET_DEVICE_CMYK_INTENT,
       COLORMODE_GET_SPOTCOLOR_MATCHING,
       COLORMODE_GET_PDF_OVERPRINT,
       COLORMODE_GET_HALFTONE_FOR_IMAGES,
       COLORMODE_GET_HALFTONE_FOR_TEXT,
       COLORMODE_GET_HALFTONE_FOR_GRAPHICS,
       COLORMODE_GET_HALFTONE_FOR_GRAPHICS_AND_IMAGES,
       COLORMODE_GET_OVERRULE_RGB,
       COLORMODE_GET_OVERRULE_CMYK,
       COLORMODE_GET_PDF_OUTPUT_INTENT,
       COLORMODE_GET_COLOR_MAPPING_GROUP,
                                         
       /// <summary>
       /// SET_DESCRIPTION separates the getter run from the setter run. Adding a getter therefore
       /// also shifts every setter.
       /// </summary>
       COLORMODE_SET_DESCRIPTION,
                                         
       COLORMODE_SET_FORCE_BLACK_OVERPRINT,//SET
       COLORMODE_SET_BLACKPOINT_COMPENSATION_TYPE,
       COLORMODE_SET_BLACK_AND_WHITE,
       COLORMODE_SET_BLACK_PRESERVATION,
       COLORMODE_SET_CMYK_SATURATION_INTENT_ICC_COMPLIENT,
       COLORMODE_SET_DEVICE_RGB_PROFILE,
       COLORMODE_SET_DEVICE_RGB_INTENT,
       COLORMODE_SET_DEVICE_CMYK_PROFILE,
       COLORMODE_SET_DEVICE_CMYK_INTENT,
       COLORMODE_SET_SPOTCOLOR_MATCHING,
       COLORMODE_SET_PDF_OVERPRINT,
       COLORMODE_SET_HALFTONE_FOR_IMAGES,
       COLORMODE_SET_HALFTONE_FOR_TEXT,
       COLORMODE_SET_HALFTONE_FOR_GRAPHICS,
       COLORMODE_SET_HALFTONE_FOR_GRAPHICS_AND_IMAGES,
       COLORMODE_SET_OVERRULE_RGB,
       COLORMODE_SET_OVERRULE_CMYK,
       COLORMODE_SET_PDF_OUTPUT_INTENT,
       COLORMODE_SET_COLOR_MAPPING_GROUP,
       #endregion
     
       #region SPOTCOLOR FunctionID
       SPOTCOLOR__REMOVE_REF,
     
       /// <summary>
       /// There is no ISpotcolor declaration in this file. Only the numbers for its calls are fixed
       /// here.
       /// </summary>
       SPOTCOLOR_IS_CHANGED,
       SPOTCOLOR_IS_PREDEFINED,
       SPOTCOLOR_IS_IN_USE,
       SPOTCOLOR_GET_NAME,
       SPOTCOLOR_SET_NAME,
       SPOTCOLOR_GET_LAB,
       SPOTCOLOR_GET_CMYK,
       SPOTCOLOR_SET_CMYK,
       SPOTCOLOR_UNSET_CMYK,
       SPOTCOLOR_GET_CUSTOM_CMYK_VALUES,
       SPOTCOLOR_GET_CMYK_TINTS,
       SPOTCOLOR_IS_FACTORY_INSTALLED,
       /// <summary>
       /// The blank line below is not a member, so the next region continues directly from this
       /// value.
       /// </summary>
       SPOTCOLOR_ON_CALIBRATION_COMPLETE,
     
       #endregion
       
       #region CONVERSION_DATA_LISTENER FunctionID
       CONVERSIONDATALISTENER__REMOVE_REF,
       CONVERSIONDATALISTENER_CONVERSION_DATA_SET,
       #endregion
       
       #region CONVERSION_DATA FunctionID
       CONVERSIONDATA__REMOVE_REF,
       CONVERSIONDATA_GET_ILS_CONVERSION_DATA,
       CONVERSIONDATA_SET_ILS_CONVERSION_DATA,
       CONVERSIONDATA_CLEAR_ILS_CONVERSION_DATA,
       #endregion
     
       #region SUBSCRIBER FunctionID
       /// <summary>
       /// The space before the comma is insignificant. This member still takes the next number in
       /// sequence.
       /// </summary>
       SUBSCRIBER__REMOVE_REF ,
       SUBSCRIBER_ON_CONFIGURATION_CHANGE,
       #endregion
     
       #region CM_SETS_LISTENER FunctionID
       CMSETSLISTENER__REMOVE_REF,
       CMSETSLISTENER_ON_CM_SET_RENAME,
       CMSETSLISTENER_ON_CM_SET_REMOVE,
       #endregion
       
       #region SETTINGS FunctionId
       SETTINGS__REMOVE_REF,
       /// <summary>
       /// Settings are read and written through one generic get and set pair. Adding a setting kind
       /// does not need a new number here.
       /// </summary>
       SETTINGS_GET_SETTING,
       SETTINGS_SET_SETTING,
       SETTINGS_GET_POSSIBLE_VALUES,
       #endregion
       
       #region COLOR_MAPPINGS FunctionID
       COLORMAPPINGS__REMOVE_REF,
       COLORMAPPINGS_SUBSCRIBE,
       COLORMAPPINGS_UNSUBSCRIBE,
       COLORMAPPINGS_GET_PREDEFINED_SPOTCOLORS,
       COLORMAPPINGS_GET_COLOR_MAPPING_GROUP_BY_NAME,
       COLORMAPPINGS_ADD_COLOR_MAPPING_GROUP,
       COLORMAPPINGS_UPDATE_COLOR_MAPPING_GROUP,
       COLORMAPPINGS_REMOVE_COLOR_MAPPING_GROUP,
       COLORMAPPINGS_ADD_COLOR_MAPPING_TO_GROUP,
       COLORMAPPINGS_UPDATE_COLOR_MAPPING,
       COLORMAPPINGS_REMOVE_COLOR_MAPPINGS,
       /// <summary>
       /// MOVE and COPY of a color mapping are separate numbers, even though both return
       /// ColorMappingCopyResult in IColorMappings.
       /// </summary>
       COLORMAPPINGS_MOVE_COLOR_MAPPING,
       COLORMAPPINGS_COPY_COLOR_MAPPING,
       COLORMAPPINGS_COPY_COLOR_MAPPINGS_TO_NEW_GROUP,
       #endregion
       
       #region COLOR_MAPPINGS_LISTENER FunctionID
       COLORMAPPINGSLISTENER__REMOVE_REF,
       COLORMAPPINGSLISTENER_COLOR_MAPPING_GROUPS_CHANGED,
       COLORMAPPINGSLISTENER_COLOR_MAPPING_GROUPS_ADDED,
       COLORMAPPINGSLISTENER_COLOR_MAPPING_GROUPS_REMOVED,
       #endregion
       
       #region COLOR_BARS FunctionID
       COLORBARS__REMOVE_REF,
       /// <summary>
       /// The color bar calls mirror IColorBars in declaration order. Bars are fetched by name, but
       /// removed and exported by int id.
       /// </summary>
       COLORBARS_GET_COLOR_BAR,
       COLORBARS_PARSE_COLOR_BAR,
       COLORBARS_ADD_COLOR_BAR,
       COLORBARS_UPDATE_COLOR_BAR,
       COLORBARS_REMOVE_COLOR_BARS,
       COLORBARS_EXPORT_COLOR_BAR,
       COLORBARS_SUBSCRIBE,
       COLORBARS_UNSUBSCRIBE,
       #endregion
       
       #region COLOR_BAR_LISTENER FunctionID
       COLORBARLISTENER__REMOVE_REF,
       COLORBARLISTENER_COLOR_BAR_CHANGED,
       COLORBARLISTENER_COLOR_BARS_ADDED,
       COLORBARLISTENER_COLOR_BARS_REMOVED,
       #endregion
       
       #region INFORMATION_BARS FunctionID
       INFORMATIONBARS__REMOVE_REF,
       INFORMATIONBARS_GET_INFORMATION_BAR,
       INFORMATIONBARS_ADD_INFORMATION_BAR,
       INFORMATIONBARS_UPDATE_INFORMATION_BAR,
       INFORMATIONBARS_REMOVE_INFORMATION_BARS,
       INFORMATIONBARS_SUBSCRIBE,
       INFORMATIONBARS_UNSUBSCRIBE,
       #endregion
       
       #region INFORMATION_BAR_LISTENER FunctionID
       INFORMATIONBARLISTENER__REMOVE_REF,
       INFORMATIONBARLISTENER_INFORMATION_BAR_CHANGED,
       INFORMATIONBARLISTENER_INFORMATION_BARS_ADDED,
       INFORMATIONBARLISTENER_INFORMATION_BARS_REMOVED,
       #endregion
       
       #region TRAPPING_PRESETS FunctionID
       TRAPPINGPRESETS__REMOVE_REF,
       TRAPPINGPRESETS_GET,
       TRAPPINGPRESETS_GET_NAMES,
       TRAPPINGPRESETS_ADD_TRAPPING_PRESET,
       TRAPPINGPRESETS_UPDATE_TRAPPING_PRESET,
       TRAPPINGPRESETS_REMOVE,
       #endregion
       
       #region PROCEDURE_CONFIGURATION_LISTENER FunctionID
       PROCEDURECONFIGURATIONLISTENER__REMOVE_REF,
       PROCEDURECONFIGURATIONLISTENER_PROCEDURE_CONFIGURATION_CHANGED,
       PROCEDURECONFIGURATIONLISTENER_MEASUREMENT_ACCURACY_THRESHOLDS_CHANGED,
       PROCEDURECONFIGURATIONLISTENER_PURE_PAPERWHITE_CMYK_THRESHOLDS_CHANGED,
       #endregion
       
       #region COLOR_VALIDATION_LISTENER FunctionID
       COLORVALIDATIONLISTENER__REMOVE_REF,
       COLORVALIDATIONLISTENER_COLOR_VALIDATION_SCENARIO_CHANGED,
       COLORVALIDATIONLISTENER_COLOR_VALIDATION_SCENARIO_ADDED,
       COLORVALIDATIONLISTENER_COLOR_VALIDATION_SCENARIOS_REMOVED,
       #endregion
       
       #region COLOR_VALIDATION FunctionID
       COLORVALIDATION__REMOVE_REF,
       COLORVALIDATION_SUBSCRIBE,
       COLORVALIDATION_UNSUBSCRIBE,
       COLORVALIDATION_GET_COLOR_VALIDATION_SCENARIO,
       COLORVALIDATION_ADD_COLOR_VALIDATION_SCENARIO,
       COLORVALIDATION_UPDATE_COLOR_VALIDATION_SCENARIO, 
       COLORVALIDATION_REMOVE_COLOR_VALIDATION_SCENARIOS, 
       COLORVALIDATION_GET_COLOR_VALIDATION_CONFIGURATION, 
       COLORVALIDATION_UPDATE_COLOR_VALIDATION_CONFIGURATION,
       #endregion
       
       #region PROCEDURE_CONFIGURATION FunctionID
       PROCEDURECONFIGURATION__REMOVE_REF,
       PROCEDURECONFIGURATION_SUBSCRIBE,
       PROCEDURECONFIGURATION_UNSUBSCRIBE,
       PROCEDURECONFIGURATION_GET_PROCEDURE_CONFIGURATION,
       PROCEDURECONFIGURATION_UPDATE_MEASUREMENT_ACCURACY_THRESHOLDS,
       PROCEDURECONFIGURATION_UPDATE_PURE_PAPERWHITE_CMYK_THRESHOLDS,
       #endregion
       
       #region ACTION_REPLY FunctionID
       /// <summary>
       /// This is the last region. New calls appended after ACTIONREPLY_ACTION_COMPLETED leave all
       /// existing numbers unchanged.
       /// </summary>
       ACTIONREPLY__REMOVE_REF,
       /// <summary>
       /// There is no trailing comma. When appending a member, add a comma here, or the enum will
       /// not compile.
       /// </summary>
       ACTIONREPLY_ACTION_COMPLETED
       #endregion
     }

   /// <summary>
   /// Success is 0, and ScenarioNotFound implicitly takes 1. Appending codes keeps existing values,
   /// but inserting a code before ScenarioNotFound would change what a client reads as not found.
   /// </summary>
   public enum GetColorValidationScenarioResultCode
   {
      /// <summary>The color validation scenario is found or added/updated successfully. </summary>
      Success = 0,
      /// <summary>The color validation scenario is not found. Nothing is added to the result. </summary>
      ScenarioNotFound,
   }

  //============================= INTERFACES ==================================//
  
  // The file interface.
  
   public interface ICMSet
   {
      // return true if this is factory installed born data
      bool IsFactoryInstalled ();

      // return the description as entered when created
      string GetDescription();

      // return the profile for a given halftone
      // the name of the profile or empty if not existing
      string GetProfile( 
         string halftone );
    
      // return claibration data for a specific halftone/orientatation combination
      // e.g. the last used calibration settings retrieved with a call to SetCalibration
      //
         CMYKCurves GetCalibration( 
         HalftoneSheetSide   halftoneSheetSide
         );
    
      // return the last calibration date 
      string GetCalibrationDate ( HalftoneSheetSide halftoneSheetSide );
      
      // set a new description
      void SetDescription(string description);

      // set a profile for a specific halftone
      void SetProfile( 
       string   halftone,
       string   name );
    
      // set new calibration data
      void SetCalibration( 
         HalftoneSheetSide   halftoneSheetSide,
         CMYKCurves          curves
         );

      /// Set the calibration target for an orientation and input colorspace
      void SetCalibrationTarget(
                                HalftoneSheetSide halftoneSheetSide,
                                CalibrationTarget target
        );

      // return the target
      CalibrationTarget GetCalibrationTarget(HalftoneSheetSide halftoneSheetSide);

      // return true if there is a calibration target set for input orientation and input color mode
      bool HasCalibrationTarget (HalftoneSheetSide halftoneSheetSide);

      // return true if there is a calibration set for input orientation and input color mode
      bool HasCalibration (HalftoneSheetSide halftoneSheetSide);

      // Clear the calibration target
     void ClearCalibrationTarget(HalftoneSheetSide halftoneSheetSide);

      // Clear the calibration
      void ClearCalibration(HalftoneSheetSide halftoneSheetSide);
    
      // return adjustment data for a given halftone
      CmykCurveSettings GetAdjustment(
         string    halftone);
    
      // return the combined calibration data
      // with a given job preference data and ink-set data according to the 
      // following rules:
      //
      // - use the job calibration data for channels that
      //     * or are in calibration
      //     * and the channel is enabled (see COLORMODE)
      // - otherwise use the ink-set calibration data
      CMYKCurves GetCombined( 
         HalftoneSheetSide          halftoneSheetSide,
         OptionalCMYKCurves jobCurves,
         OptionalCMYKCurves inkCurves,
         bool               disableMediaCalibrationCurve,
         bool               disableMediaAdjustmentCurve
         );

      // return Calibration interval
      int GetCalibrationInterval();

      // set calibration interval
      void SetCalibrationInterval(int setCalibrationInterval);

      // set adjustment data
      void SetAdjustment(
         string   halftone,
         CmykCurveSettings      cmykCurveSettings    );
    
      // clear adjustment data
      void ClearAdjustment(
        string halftone    );
    
      // return the state of G7
      bool IsG7();

      // set the state of G7
      void SetG7( bool isG7 );

      // Returns true if there is a calibration target to match a paper for calibration
      // False otherwise
      bool HasMediaForCalibration();

      // Use this function to retrieve the identity media.
      // If there is no media to match HasMediaForCalibration should return false.
      MediaSpecification GetMediaForCalibration();

      // Use this function to set the identity media.
      void SetMediaForCalibration( MediaSpecification mediaForCalibration );

      // Use this function to remove the identity media.
      void ClearMediaForCalibration();

      // Use this function to see if there are pure paperwhite CMYK values.
      // pure paperwhite CMYK values are a special case in which the lowest level of the grays
      // should always be given as 0, 0, 0, K. 
      // This function also indicates that we want to do pure paperwhite analysis when
      // measuring the TC5-06 calibration chart.
      // Use Set/Clear if you don't want a specific value.
      // The Set function should clear the media associcated with the calibration target when it
      // gets set. The set function should also remove the LUT associated with screenless 
      // from the installed profile.
      bool HasPurePaperwhiteCmyk( HalftoneSheetSide halftoneSheetSide );

      // Return the pure paperwhite CMYK values.
      PurePaperwhiteCmyk GetPurePaperwhiteCmyk( HalftoneSheetSide halftoneSheetSide );

      // Set the pure paperwhite CMYK values.
      void SetPurePaperwhiteCmyk( HalftoneSheetSide halftoneSheetSide, PurePaperwhiteCmyk measurements );
   }
   
  
   // The files interface.
   //
   // Note: The names are case insensitive
   public interface ICMSets
   {
      //Subscribe a listener
      void SubscribeCMSetsListener(
         ICMSetsListener          listener
         );
      //Unsubscribe a listener
      void UnsubscribeCMSetsListener(
         ICMSetsListener          listener );
    
      // get a list with the names of all the CM-sets
      List<string> GetNames();

      // return all the cmsets that match the given filter
      List<string> Find( 
      string filter             // name filter supported wildcards are * and ? 
      );
    
      // check for existance
      bool Contains (
       string name
       );
    
      // get the file
      ICMSet Get (
       string   name
         );
    
      // add a new file
      bool Add (
      string           name,
      List<string>            profiles
       );
    
      // remove a file
      bool Remove( 
         string name 
         );
    
      // rename a file
      bool Rename (
         string oldname, 
         string newname 
         );

      // copy a file in to a new file with a different name, do not overwrite
      bool Copy (
         string oldname, 
         string newname 
         );
   }
      
 
  //
  // cmsets listener interface.
  //
   public interface ICMSetsListener
   {
     // call back when the name of the CM-Set has changed 
      void OnCMSetRename(
     string oldname,
     string newname
     );

     /// call back when a cm-set has been removed
      void OnCMSetRemove(
         string name );   
   }
  
   //
   // A Listener class to get informed of the configuration being changed.
   //
   public interface IConfigurationSubscriber
   {
     /// call back if the configuration has changed 
      void OnConfigurationChange();
   }
  
   // The color bar listener interface.
   public interface IColorBarListener
   {
      // call back when a color bar has changed
      void ColorBarChanged(ColorBar changedBar);

      // call back when color bars have been added
      void ColorBarsAdded(List<ColorBar> addedBars);

      // call back when color bars have been removed
      void ColorBarsRemoved(List<ColorBar> removedBars);
   }

   // The color bars interface.
   public interface IColorBars
   {
      // get a color bar by name
      GetColorBarResult GetColorBar(string colorBarName);

      // parse a color bar from a file
      ParseColorBarResult ParseColorBar(string path);

      // add a color bar
      AddBarResult AddColorBar(ColorBar colorBar);

      // update a color bar
      BarResultType UpdateColorBar(ColorBar colorBar);

      // remove color bars
      List<BarResultType> RemoveColorBars(List<int> barsToRemove);

      // export a color bar
      ExportColorBarResult ExportColorBar(int colorBar);

      // subscribe a listener
      void Subscribe(IColorBarListener listener);

      // unsubscribe a listener
      void Unsubscribe(IColorBarListener listener);
   }

   // The color defaults interface.
   public interface IColorDefaults
   {
      // return the device rgb profile
      string GetDeviceRGBProfile();

      // return the device rgb profile intent
      RenderingIntent GetDeviceRGBIntent();

      // return the device cmyk profile
      string GetDeviceCMYKProfile();

      // return the device cmyk profile intent
      RenderingIntent GetDeviceCMYKIntent();

      // return the black and white flag
      bool GetBlackAndWhite();

      // return the cmyk channels based black preservation flag
      bool GetBlackPreservation();

      // return the cmyk sat flag
      bool GetCMYKSaturationIntentICCComplient();

      // return the image smoothing flag
      bool GetImageSmoothing();

      // return the image moire reduction
      ImageMoireReduction GetImageMoireReduction();

      // return the pdf overprint
      bool GetPDFOverprint();

      // get spotcolor matching
      bool GetSpotcolorMatching();

      // return the default cm-set
      string GetDefaultCMSet();

      // set the default cm-set
      void SetDefaultCMSet(string name);

      // return the default color mode
      string GetDefaultColorMode();

      // return the use output intent
      bool GetPdfOutputIntent();

      // return the overrule profile intent for device rgb color spaces
      OverruleEmbeddedProfileIntent GetOverruleRGB();

      // return the overrule profile intent for device cmyk color spaces
      OverruleEmbeddedProfileIntent GetOverruleCMYK();

      // return the halftone default string for images
      string GetHalftoneForImages();

      // return the halftone default string for text
      string GetHalftoneForText();

      // return the halftone default string for graphics
      string GetHalftoneForGraphics();

      // return the halftone default string for graphics and images
      string GetHalftoneForGraphicsAndImages();

      // return the maximum coverage priority
      MaximumCoveragePriority GetMaximumCoveragePriority();

      // return the force overprint
      ForceBlackOverprint GetForceBlackOverprint();

      // return blackpoint compensation setting
      BlackpointCompensation GetBlackpointCompensationType();

      // subscribe a listener
      void Subscribe(IColorDefaultsListener listener);

      // unsubscribe a listener
      void Unsubscribe(IColorDefaultsListener listener);
   }

   // The color defaults listener interface.
   public interface IColorDefaultsListener
   {
      // call back when the color defaults have changed
      void OnColorDefaultsChanged();
   }

   // The color mappings interface.
   public interface IColorMappings
   {
      // subscribe a listener
      void Subscribe(string client, IColorMappingsListener listener);

      // unsubscribe a listener
      void Unsubscribe(IColorMappingsListener listener);

      // return the predefined spotcolors
      List<ISpotcolor> GetPredefinedSpotcolors();

      // get a color mapping group by name
      bool GetColorMappingGroupByName(string name, out ColorMappingGroup group);

      // add a color mapping group
      ColorMappingGroupUpdateResult AddColorMappingGroup(string name, string description);

      // update a color mapping group
      ColorMappingGroupUpdateResult UpdateColorMappingGroup(int groupId, string name, string description);

      // remove a color mapping group
      ColorMappingGroupRemoveResult RemoveColorMappingGroup(int groupId);

      // add a color mapping to a group
      ColorMappingUpdateResult AddColorMappingToGroup(int groupId, ColorMapping colorMapping);

      // update a color mapping
      ColorMappingUpdateResult UpdateColorMapping(ColorMapping colorMapping);

      // remove color mappings
      List<ColorMappingRemoveResult> RemoveColorMappings(List<int> colorMappingIds);

      // move a color mapping to another group
      ColorMappingCopyResult MoveColorMapping(int colorMappingId, int targetColorMappingGroupId);

      // copy a color mapping to another group
      ColorMappingCopyResult CopyColorMapping(int colorMappingId, int targetColorMappingGroup);

      // copy the color mappings of a group into a new group
      ColorMappingGroupUpdateResult CopyColorMappingsToNewGroup(int sourceColorMappingGroupId, string newGroupName, string newGroupDescription);
   }

   // The color mappings listener interface.
   public interface IColorMappingsListener
   {
      // call back when color mapping groups have changed
      void ColorMappingGroupsChanged(List<ColorMappingGroup> changedGroups);

      // call back when color mapping groups have been added
      void ColorMappingGroupsAdded(List<ColorMappingGroup> addedGroups);

      // call back when color mapping groups have been removed
      void ColorMappingGroupsRemoved(List<ColorMappingGroup> removedGroups);
   }

   /// <summary>
   /// A color mode stores its own copy of the settings that IColorDefaults exposes read-only, with
   /// a setter for each one. It adds the color mapping group name, and it lacks image smoothing,
   /// moire reduction and maximum coverage priority.
   /// </summary>
   public interface IColorMode
    {
        // get the mode description
        string GetDescription();

        // return the force overprint
        ForceBlackOverprint GetForceBlackOverprint();

        // return blackpoint compensation setting
        BlackpointCompensation GetBlackpointCompensationType();

      // return the black and white flag
      bool GetBlackAndWhite();

        // return the cmyk channels based black preservation flag
        bool GetBlackPreservation();

        // return the cmyk sat flag
        bool GetCMYKSaturationIntentICCComplient();

        // return the device rgb profile
        string GetDeviceRGBProfile();

        // return the device rgb profile intent
        RenderingIntent GetDeviceRGBIntent();

        // return the device cmyk profile
        string GetDeviceCMYKProfile();

        // return the device cmyk profile intent
        RenderingIntent GetDeviceCMYKIntent();

        // get spotcolor matching
        bool GetSpotcolorMatching();

        // return the pdf overprint
        bool GetPDFOverprint();

        // return the halftone default string for images
        string GetHalftoneForImages();

        // return the halftone default string for text
        string GetHalftoneForText();

        // return the halftone default string for graphics
        string GetHalftoneForGraphics();

        // return the halftone default string for graphics and images
        string GetHalftoneForGraphicsAndImages();

        // return the overrule profile intent for device rgb color spaces
        OverruleEmbeddedProfileIntent GetOverruleRGB();

        // return the overrule profile intent for device cmyk color spaces
        OverruleEmbeddedProfileIntent GetOverruleCMYK();

        // return the use output intent
        bool GetPdfOutputIntent();

        // return the color mapping group name.
        string GetColorMappingGroup();

        // set the mode description
        void SetDescription(string description);

        // set the force overprint
        void SetForceBlackOverprint(ForceBlackOverprint blackOverprint);

        // set the blackpoint compensation type
        void SetBlackpointCompensationType(BlackpointCompensation blackpointCompensation);

      // set the black and white
      void SetBlackAndWhite(bool flag);

        // set the cmyk channels based preservation flag
        void SetBlackPreservation(bool flag);

        // set the cmyk sat flag
        void SetCMYKSaturationIntentICCComplient(bool flag);

        // set the device rgb profile
        void SetDeviceRGBProfile(string deviceprofile);

        // set the device rgb profile intent
        void SetDeviceRGBIntent(RenderingIntent deviceintent);

        // set the device cmyk profile
        void SetDeviceCMYKProfile(string deviceprofile);

        // set the device cmyk profile intent
        void SetDeviceCMYKIntent(RenderingIntent deviceintent);

        // set spotcolor matching
        void SetSpotcolorMatching(bool flag);

        // set the pdf overprint
        void SetPDFOverprint(bool flag);

        // set the halftone default string for images
        void SetHalftoneForImages(string halftone);

        // set the halftone default string for text
        void SetHalftoneForText(string halftone);

        // set the halftone default string for graphics
        void SetHalftoneForGraphics(string halftone);

        // set the halftone default string for graphics and images
        void SetHalftoneForGraphicsAndImages(string halftone);

        // set the overrule profile intent for device rgb color spaces
        void SetOverruleRGB(OverruleEmbeddedProfileIntent flag);

        // set the overrule profile intent for device cmyk color spaces
        void SetOverruleCMYK(OverruleEmbeddedProfileIntent flag);

        // set the use output intent
        void SetPdfOutputIntent(bool flag);

        // set the color mapping group name.
        void SetColorMappingGroup(string colorMappingGroupName);
    }


   // The color modes interface.
   //
   // Note: The names are case insensitive
   public interface IColorModes
   {
      // get a list with the names of all the color modes
      List<string> GetNames();
    
      // return ids of all the groups that match the given filter
      List<string> Find(     string filter             // name filter supported wildcards are * and ? 
       );
    
      // check for existance
      bool Contains (string name );
    
      // get the color mode
      IColorMode Get (string name ); 
    
      // add a new color mode
      bool Add (string name, string devicergbprofile, string devicecmykprofile);
    
      // remove a color mode
      bool Remove(string name);
    
      // rename a color mode
      bool Rename (string oldname, string newname);
   }

   // The action reply interface.
   //
   public interface IActionReply
   {
      /// <summary>
      /// This callback is sent under ACTIONREPLY_ACTION_COMPLETED and reports only success or
      /// failure. No further detail travels with it.
      /// </summary>
      void ActionCompleted(bool result);
   }
}
