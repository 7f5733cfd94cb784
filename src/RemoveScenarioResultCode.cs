namespace Ixvera.IFace.Colori
{
   /// <summary>
   /// Result for one id in a scenario removal batch.
   /// </summary>
   public enum RemoveScenarioResultCode
   {
      /// <summary>
      /// The removal was successful
      /// </summary>
      Success,

      /// <summary>
      /// The removal failed because the scenario was not found
      /// </summary>
      ScenarioNotFound,

      /// <summary>
      /// The scenario is the default scenario and cannnot be removed
      /// </summary>
      RemovalNotAllowed
   }
}
