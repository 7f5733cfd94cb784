/*
 * Callback contract for scenario changes: a changed or added scenario arrives as a whole object,
 * while removals arrive only as a list of integer ids.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface IColorValidationListener
   {
      void ColorValidationScenarioChanged(ColorValidationScenario changedScenario);
      void ColorValidationScenarioAdded(ColorValidationScenario addedScenario);
      void ColorValidationScenariosRemoved(List<int> ids);
   }
}
