/*
 * Gives the outcome of UpdateColorValidationScenario: success, an unknown scenario, a clashing
 * name, or an update that is not allowed.
 */
namespace Ixvera.IFace.Colori
{
   public enum UpdateColorValidationScenarioResult
   {
      Success,
      ScenarioNotFound,
      NameAlreadyExists,
      UpdateNotAllowed,
   }
}
