/*
 * Gives the outcome of UpdateTrappingPreset, where the default preset is reported as unchangeable
 * rather than as a general failure.
 */
namespace Ixvera.IFace.Colori
{
   public enum UpdateTrappingPresetResult
   {
      Success,
      PresetNotFound,
      DefaultTrappingPresetCanNotBeChanged,
   }
}
