/*
 * Declares the operations a Colori server object offers: settings lookup, opening configurations,
 * subscriber registration, backup and restore with an action reply, continent defaults, and report
 * creation from CM set name mappings.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface IServer
   {
      ISettings GetSettingsServer(string name);
      IConfiguration OpenConfiguration(string name, bool readOnly, bool transactional);
      void Subscribe(ISubscriber subscriber);
      void Unsubscribe(ISubscriber subscriber);
      void CreateBackup(string directory, IActionReply actionReply);
      void RestoreBackup(string directory, bool calibration, IActionReply actionReply);
      void RestoreDefault(Continent continent);
      bool CreateReport(string file, List<CmSetNameMapping> cmSetNameMappings);
   }
}
