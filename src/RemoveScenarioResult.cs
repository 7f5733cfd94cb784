namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Outcome of removing a scenario and the id it concerns.
    /// </summary>
    public class RemoveScenarioResult
    {
        public RemoveScenarioResultCode ResultCode { get; set; }
        public int Id { get; set; }
    }
}
