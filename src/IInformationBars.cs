/*
 * Manages information bars, which are looked up by name, added, updated and removed by integer id.
 * Listeners subscribe here to receive change notices.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface IInformationBars
   {
      GetInformationBarResult GetInformationBar(string informationBarName);
      AddBarResult AddInformationBar(InformationBar informationBar);
      BarResultType UpdateInformationBar(InformationBar informationBar);
      /// <summary>
      /// Removal takes a list of ids and returns a list of BarResultType statuses for the batch.
      /// </summary>
      List<BarResultType> RemoveInformationBars(List<int> barsToRemove);
      void Subscribe(IInformationBarListener listener);
      void Unsubscribe(IInformationBarListener listener);
   }
}
