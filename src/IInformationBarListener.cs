/*
 * Notification contract for information bars: a single change arrives as one bar, while additions
 * and removals arrive as lists of bars.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface IInformationBarListener
   {
      void InformationBarChanged(InformationBar changedBar);
      void InformationBarsAdded(List<InformationBar> addedBars);
      void InformationBarsRemoved(List<InformationBar> removedBars);
   }
}
