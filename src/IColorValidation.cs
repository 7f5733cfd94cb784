/*
 * Declares the contract for managing named color validation scenarios and one shared validation
 * configuration. Callers register an IColorValidationListener under a client string so they can be
 * told when scenarios are added, changed or removed.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface IColorValidation
   {
      void Subscribe(string client, IColorValidationListener listener);
      void Unsubscribe(IColorValidationListener listener);

      GetColorValidationScenarioResult GetColorValidationScenario(string name);
      AddColorValidationScenarioResult AddColorValidationScenario(ColorValidationScenario colorValidationScenario);
      UpdateColorValidationScenarioResult UpdateColorValidationScenario(ColorValidationScenario colorValidationScenario);
      /// <summary>
      /// Removal is batched by integer id and returns a list of RemoveScenarioResult rather than a
      /// single outcome.
      /// </summary>
      List<RemoveScenarioResult> RemoveColorValidationScenarios(List<int> ids);

      ColorValidationConfiguration GetColorValidationConfiguration();
      void UpdateColorValidationConfiguration(ColorValidationConfiguration colorValidationConfiguration);
   }
}
