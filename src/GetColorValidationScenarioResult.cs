namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Outcome of looking up a scenario; ColorValidationScenario is null when it was not found.
    /// </summary>
    public class GetColorValidationScenarioResult
    {
        public GetColorValidationScenarioResultCode ResultCode { get; set; }
        public ColorValidationScenario ColorValidationScenario { get; set; }
    }
}
